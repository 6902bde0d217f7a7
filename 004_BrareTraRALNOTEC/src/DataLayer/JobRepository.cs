/*
 * Reads and writes print jobs and their custom values in SQL Server through Entity Framework 6,
 * and runs stored procedures for process names, anonymizing and accounting flags. Each method
 * opens and disposes its own DatabaseContext, so no tracked entity outlives a call, and jobs
 * returned by the reads are detached. Device merging and batch export for merging use raw SQL, and
 * the batch rows are folded back into Job objects in memory. The only state shared between calls
 * is the static logger.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.SqlClient;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Job repository whose methods work only on their own short-lived contexts.
    /// </summary>
    internal class JobRepository : BaseRepository<Job>, IJobRepository
    {
        /// <summary>
        /// Static NLog logger, written to only by UpdateDeviceForJobs.
        /// </summary>
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public JobRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Create(Job toCreate)
        {
            using (DatabaseContext context = new DatabaseContext())
            {

                // Marking the entry Added attaches the job for insertion, and the first save lets
                // the database assign the JobId that the loop below copies.
                context.Entry(toCreate).State = System.Data.Entity.EntityState.Added;
                context.SaveChanges();

                // The job's custom values keep its id, known once it is saved.
                foreach (var cf in toCreate.CustomFieldValues ?? new List<JobCustomValue>())
                    cf.JobId = toCreate.JobId;
                // A null CustomFieldValues list becomes an empty one, so a job with no values is
                // still saved, just with nothing added here.
                context.JobCustomValues.AddRange(toCreate.CustomFieldValues ?? new List<JobCustomValue>());

                // This second save commits the custom values as a separate step from the job
                // insert.
                context.SaveChanges();
            }
        }

        public void Delete(Job toDelete)
        {
            using (DatabaseContext context = new DatabaseContext())
            {
                // The job goes with its custom values.
                context.JobCustomValues.RemoveRange(context.JobCustomValues.Where(cf => cf.JobId == toDelete.JobId));
                // If no job has this id, the matching custom values are still removed and the
                // delete still saves.
                var job = context.Jobs.Find(toDelete.JobId);
                if (job != null)
                    context.Jobs.Remove(job);
                // One save commits both the custom-value removals and the job removal.
                context.SaveChanges();
            }
        }

        public Job Get(int jobId, bool includeUserAndDevice = false, bool deepLoad = false)
        {
            using (DatabaseContext context = new DatabaseContext())
            {
                // A job here has no navigations to load: its user, device, custom values and page sets
                // are read by id.
                IQueryable<Job> proc = context.Jobs;
                // AsNoTracking returns a detached job, or null when the id is not found.
                return proc.AsNoTracking().FirstOrDefault(j => j.JobId == jobId);
            }
        }



        public int UpdateProcessName(int deviceId, string computerName, DateTime datePrinted, string documentName, string processName)
        {
            int rval;

            SqlParameter paramDeviceId = new SqlParameter("DeviceId", deviceId);
            SqlParameter paramComputerName = new SqlParameter("ComputerName", computerName);
            SqlParameter paramDatePrinted = new SqlParameter("DatePrinted", datePrinted);
            SqlParameter paramDocumentName = new SqlParameter("DocumentName", documentName);
            SqlParameter paramProcessName = new SqlParameter("ProcessName", processName);
            // The name RETURN_VALUE matches @RETURN_VALUE in the EXEC text, and the Output
            // direction lets the procedure's return code come back after the command runs.
            SqlParameter paramRVal = new SqlParameter();
            paramRVal.ParameterName = "RETURN_VALUE";
            paramRVal.DbType = System.Data.DbType.Int32;
            paramRVal.Direction = System.Data.ParameterDirection.Output;

            using (DatabaseContext context = new DatabaseContext())
            {
                // The procedure is named in the LANDELIO database, not in the context's own
                // database.
                context.Database.ExecuteSqlCommand("EXEC @RETURN_VALUE = LANDELIO..stp_ud_job_process_update @DeviceId, @ComputerName, @DatePrinted, @DocumentName, @ProcessName", paramRVal, paramDeviceId, paramComputerName, paramDatePrinted, paramDocumentName, paramProcessName);
                // The return code is read only after ExecuteSqlCommand completes and is returned
                // unchanged.
                rval = (int)paramRVal.Value;
            }

            return rval;
        }

        public Job GetByUniqueFields(int userId, int deviceId, string documentName, DateTime datePrinted, int companyId = 1, bool includeUserAndDevice = false, bool deepLoad = false)
        {
            using (DatabaseContext context = new DatabaseContext())
            {
                // A job here has no navigations to load: its user, device, custom values and page sets
                // are read by id.
                IQueryable<Job> proc = context.Jobs;
                // All five fields must match exactly, DatePrinted included, and companyId is 1
                // unless the caller passes another value.
                proc = proc.Where(j =>
                    (j.UserId == userId) &&
                    (j.DeviceId == deviceId) &&
                    (j.DocumentName == documentName) &&
                    (j.DatePrinted == datePrinted) &&
                    j.CompanyId == companyId)
                    .AsNoTracking();
                // Returns null when nothing matches, and if several rows match, one of them is
                // returned in no defined order.
                return proc.FirstOrDefault();
            }
        }

        public int CountJobsForUser(int userId)
        {
            using (DatabaseContext context = new DatabaseContext())
            {
                return context.Jobs.Where(j => j.UserId == userId).Count();
            }
        }

        public int CountJobsForPrinter(int printerId)
        {
            using (DatabaseContext context = new DatabaseContext())
            {
                return context.Jobs.Where(j => j.DeviceId == printerId).Count();
            }
        }

        public int CountJobsForMerge(DateTime printedSince)
        {
            using (DatabaseContext context = new DatabaseContext())
            {
                // Counts jobs printed strictly after printedSince, whereas ListJobsForMerge
                // includes jobs printed exactly at that time.
                return context.Jobs.Where(j => j.DatePrinted > printedSince).Count();
            }
        }

        /// <summary>
        /// Replaces every custom value of the job with the given set, so an empty set leaves the
        /// job with none.
        /// </summary>
        public void UpdateCustomFields(Job toUpdate, IEnumerable<CustomFieldValue> customFieldValues)
        {
            using (DatabaseContext context = new DatabaseContext())
            {
                var existingCfValues = context.JobCustomValues.Where(cf => cf.JobId == toUpdate.JobId).ToList();

                foreach (var cfv in existingCfValues)
                {
                    context.JobCustomValues.Remove(cfv);
                }
                // The deletes are saved before any new value is added, so the new values are
                // already enumerated after the old ones are gone, and customFieldValues must not
                // be null.
                context.SaveChanges();

                foreach (var ncf in customFieldValues)
                {
                    var thisCFV = new JobCustomValue(ncf)
                    {
                        JobId = toUpdate.JobId
                    };
                    context.JobCustomValues.Add(thisCFV);
                }
                context.SaveChanges();
            }
        }

        public void Update(Job toUpdate)
        {
            using (DatabaseContext context = new DatabaseContext())
            {
                // AddOrUpdate matches the job by primary key, inserting it if absent and
                // overwriting its columns if present.
                context.Jobs.AddOrUpdate(toUpdate);
                context.SaveChanges();
            }
        }

        public void UpdateDeviceForJobs(int currentDeviceId, int newDeviceId)
        {
            using (DatabaseContext context = new DatabaseContext())
            {
                // The {0} and {1} placeholders become SQL parameters, so every job on
                // currentDeviceId moves to newDeviceId in one statement.
                var rowsUpdated = context.Database.ExecuteSqlCommand(@"update Job set DeviceId = {0} where DeviceId = {1}", newDeviceId, currentDeviceId);

                logger.Info(@"""{0}"" rows updated when updating Device with DeviceId: ""{1}"" to replace a Device Duplicate with DeviceId: ""{2}""", rowsUpdated, newDeviceId, currentDeviceId);

                // The left outer join returns a row for each of the two devices that exists, with
                // a Count of 0 when it has no jobs.
                var printers = context.Database.SqlQuery<MergePercent>(@"select d.DeviceId [DeviceId], count(j.JobId) [Count] from Device d left outer join Job j on j.DeviceId = d.DeviceId where d.DeviceId in ({0}, {1}) group by d.DeviceId", currentDeviceId, newDeviceId).ToList();

                var destination = printers.FirstOrDefault(x => x.DeviceId == newDeviceId);

                var source = printers.FirstOrDefault(x => x.DeviceId == currentDeviceId);

                // If either device has no Device row, nothing is logged past the update count.
                if (source != null && destination != null)
                {
                    // Source share of the combined jobs: with source.Count 3 and destination.Count
                    // 7 it is 3 / (7 + 3) * 100 = 30.0, and a source count of 0 gives 0 without
                    // dividing.
                    var destinationPercent = source.Count == 0 ? 0 : (double)source.Count / ((double)destination.Count + (double)source.Count) * 100.0;
                    logger.Debug("destination Count={0}, source.Count={1}, destinationPercent={2}", destination.Count, source.Count, destinationPercent);
                    logger.Info(@"Update done on remaining printer: id={0}; now contains {1:0.0}% of the merged jobs which belonged to printer id={2}; printer id={2} has been deleted", destination.DeviceId, destinationPercent, source.DeviceId);
                }
            }

        }

        public List<Job> ListJobsForMerge(DateTime printedSince, int greaterThanId, int batchSize)
        {
            using (DatabaseContext context = new DatabaseContext())
            {

                // Rows with JobId above greaterThanId give keyset paging, so the caller passes the
                // last JobId seen to get the next batch. TOP applies after the joins, so batchSize
                // limits joined rows, not jobs.
                var sql = @"
                            SELECT TOP ({2}) * 
                            FROM (
	                            SELECT * FROM Job WITH (NOLOCK) 
	                            WHERE JobId > {1} and DatePrinted >= {0} 
                            )j 
                            LEFT OUTER JOIN [PageSet] ps WITH (NOLOCK) ON ps.JobId = j.JobId
                            LEFT OUTER JOIN [JobCustomValue] j_cv WITH (NOLOCK) on j_cv.JobId = j.JobId
                            LEFT OUTER JOIN [DocFlowTranslation] d WITH (NOLOCK) on d.JobId = j.JobId
                            ";

                // The date is sent as text with milliseconds fixed at .000, so a time of
                // 10:15:30.750 becomes 10:15:30.000 and the >= test uses whole seconds.
                var results = context.Database.SqlQuery<BulkJobResult>(sql, parameters: new object[] { printedSince.ToString("yyyy-MM-dd HH:mm:ss.000"), greaterThanId, batchSize }).ToList();

                // Each JobId group is one job, with its scalar fields taken from the first joined
                // row of that group.
                var joblist = results.GroupBy(g => g.JobId).Select(x =>
                {
                    var temp = new Job
                    {
                        ProcessName = x.First().JobProcessName,
                        ComputerName = x.First().ComputerName
                    };
                    // Missing values fall back to the current UTC time, 0 for device and user, and
                    // "[No name]" for the document.
                    temp.DatePrinted = x.First().DatePrinted ?? DateTime.UtcNow;
                    temp.DeviceId = x.First().DeviceId ?? 0;
                    temp.DocumentName = x.First().DocumentName ?? "[No name]";
                    temp.JobId = x.First().JobId;
                    temp.UserId = x.First().UserId ?? 0;
                    // A job's custom values come from its joined rows.
                    temp.CustomFieldValues = x.Where(element => !string.IsNullOrEmpty(element.Value))
                        .Select(element => new JobCustomValue { JobId = x.Key, Code = element.Value, Description = element.CustomField }).ToList();
                    return temp;
                }).ToList();

                return joblist;
            }
        }

        /// <summary>
        /// Runs the anonymizing procedure for one job and discards its result.
        /// </summary>
        public void SetJobToAnonymous(int jobId)
        {
            using (var context = new DatabaseContext())
            {
                var spSetJobToAnon = new SqlParameter("@JobId", jobId);
                    context.Database.ExecuteSqlCommand("EXEC stp_ud_job_anonymize @JobId", spSetJobToAnon);
            }
        }

        public int SetFinishedAccounting(int accountingRunId)
        {
            using (var context = new DatabaseContext())
            {
                var spParamAccountingRunId = new SqlParameter("@AccountingRunId", accountingRunId);
                // Returns the affected-row count as SQL Server reports it for the procedure.
                return context.Database.ExecuteSqlCommand("EXEC stp_ud_job_accounted @AccountingRunId", spParamAccountingRunId);
            }
        }

        public int SetPendingAccounting()
        {
            using (var context = new DatabaseContext())
            {
                // Takes no parameters, so the procedure decides which jobs it flags.
                return context.Database.ExecuteSqlCommand("EXEC dbo.stp_ud_job_accounting_flag");
            }
        }

        public int ResetAccountedFlag(int accountingRunId)
        {

			using (var context = new DatabaseContext())
            {
                var spParamAccountingRunId = new SqlParameter("@AccountingRunId", accountingRunId);
                // Returns the affected-row count reported for the reset procedure on this
                // accounting run.
                return context.Database.ExecuteSqlCommand("EXEC dbo.stp_ud_job_reset @AccountingRunId", spParamAccountingRunId);

			}
		}

    }
}
