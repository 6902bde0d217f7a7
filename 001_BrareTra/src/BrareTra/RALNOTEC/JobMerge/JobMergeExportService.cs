/*
 * Gathers the data a job merge export writes and stores the exporter definitions. The retrieval
 * methods take a cut-off date and return rows tied to jobs printed on or after it. Jobs come in
 * batches ordered by JobId, and raw SQL on the unit of work's own connection fills in each job's
 * custom values and priced figures. Exporters are saved as task definitions whose settings sit in
 * a serialized blob, so every change loads the exporter, edits it and writes the blob back.
 * Methods that query the store each open and dispose their own unit of work.
 */
using System.Linq;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.DataLayer;

namespace BrareTra.RALNOTEC.JobMerge
{
    public class JobMergeExportService : BaseJobMergeService, IJobMergeExportService
    {
        #region Ctor
        public JobMergeExportService()
        {
        }

        public JobMergeExportService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
          : base(unitOfWorkFactory, repositoryFactory)
        {
        }
        #endregion Ctor

        #region Data Retrival
        public List<User> GetUsersForExport(DateTime exportFor)
        {
            using (var uow = CreateUnitOfWork())
            {
                // The users of the jobs the export writes (GetJobsForExport: every company's, printed since the date).
                var context = ((BrareTraUnitOfWork)uow).DataContext;
                // The Any subquery lists each user once, however many qualifying jobs they have.
                // Users whose jobs all predate exportFor are left out.
                var results = context.Users.Where(u => context.Jobs.Any(j => j.UserId == u.UserId && j.DatePrinted >= exportFor)).ToList();
                return results;
            }            
        }

        public List<Copier> GetCopiersForExport(DateTime exportFor)
        {
            using (var uow = CreateUnitOfWork())
            {
                var copierRepo = this.CreateCopierRepo(uow);
                var results = copierRepo.ListHasJobs(exportFor);
                return results;
            }            
        }

        public List<Printer> GetPrintersForExport(DateTime exportFor)
        {
            using (var uow = CreateUnitOfWork())
            {
                // The printers with jobs printed since the date.
                var context = ((BrareTraUnitOfWork)uow).DataContext;
                // Jobs are matched to printers by DeviceId, so a printer appears once even when it
                // has many jobs.
                var results = context.Printers.Where(p => context.Jobs.Any(j => j.DeviceId == p.DeviceId && j.DatePrinted >= exportFor)).ToList();
                return results;
            }            
        }

        public List<CustomFieldValue> GetFieldValuesForExport(DateTime exportFor)
        {
            using (var uow = CreateUnitOfWork())
            {
                var repo = this.CreateCustomFieldRepo(uow);
                var results = repo.ListFieldValuesForJobExport(exportFor);
                return results;
            }
        }

        public int GetTotalJobExportCount(DateTime exportFor)
        {
            using (var uow = CreateUnitOfWork())
            {
                // The jobs printed since the date, in the unit of work's context.
                var results = ((BrareTraUnitOfWork)uow).DataContext.Jobs.Count(j => j.DatePrinted >= exportFor);
                return results;
            }            
        }

        public List<Job> GetJobsForExport(DateTime exportFor, int greaterThanId, int batchSize)
        {
            using (var uow = CreateUnitOfWork())
            {
                var context = ((BrareTraUnitOfWork)uow).DataContext;
                // Keyset paging: only ids above greaterThanId, in ascending order, at most
                // batchSize rows. To read the next batch, pass the largest JobId of this one. For
                // example, greaterThanId 0 with batchSize 500 gives the 500 lowest qualifying ids,
                // say ending at 812, and the next call with 812 starts just above it. The same
                // date filter runs on every call, so the batches cover the set that
                // GetTotalJobExportCount counts.
                var results = context.Jobs.Where(j => j.JobId > greaterThanId && j.DatePrinted >= exportFor)
                    .OrderBy(j => j.JobId).Take(batchSize).ToList();

                if (results != null)
                {
                    // Each job costs two more queries. They run on this context while the using
                    // block still holds it open.
                    foreach (var job in results)
                    {
                        // Custom values are loaded separately for each job.
                        job.CustomFieldValues = GetCustomJobValuesForJobId(context, job.JobId);
                        // Its priced figures are columns the job model does not map.
                        job.CalculatedValues = GetPricedFiguresForJobId(context, job.JobId);
                    }
                }

                                
                return results;
            }            
        }
        /// <summary>
        /// Reads a job's custom values with a parameterized command on the context's underlying
        /// connection. The connection is opened first if it is closed and is left open afterwards.
        /// FieldId and ValueId go through Convert.ToInt32, so a NULL there throws. A NULL Code or
        /// Description becomes null through the as cast. A job with no rows gets an empty list.
        /// </summary>
        private static List<JobCustomValue> GetCustomJobValuesForJobId(BrareTraEntities context, int jobId)
        {
            var values = new List<JobCustomValue>();
            var connection = context.Database.Connection;
            if (connection.State != System.Data.ConnectionState.Open) connection.Open();
            using (var command = JobCommand(context, "SELECT FieldId, ValueId, Code, Description FROM JobCustomValue WHERE JobId = @jobId", jobId))
            {
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        values.Add(new JobCustomValue { JobId = jobId, FieldId = Convert.ToInt32(reader[0]), ValueId = Convert.ToInt32(reader[1]), Code = reader[2] as string, Description = reader[3] as string });
                    }
                }
            }

            return values;
        }
        /// <summary>
        /// Reads the priced columns straight from the Job row. It does not open the connection
        /// itself, so it relies on GetCustomJobValuesForJobId, which GetJobsForExport calls first
        /// for the same job. When no row matches, it returns a new, unfilled JobCalculations. A
        /// NULL in any column makes Convert throw.
        /// </summary>
        private static JobCalculations GetPricedFiguresForJobId(BrareTraEntities context, int jobId)
        {
            using (var command = JobCommand(context, "SELECT LogicalPages, PhysicalPages, TotalCost, BWUnitCost, ColorUnitCost, AddedCost FROM Job WHERE JobId = @jobId", jobId))
            using (var reader = command.ExecuteReader())
                return reader.Read() ? new JobCalculations { LogicalPages = Convert.ToInt32(reader[0]), PhysicalPages = Convert.ToInt32(reader[1]), TotalCost = Convert.ToDecimal(reader[2]),
                    BWUnitCost = Convert.ToDecimal(reader[3]), ColorUnitCost = Convert.ToDecimal(reader[4]), AddedCost = Convert.ToDecimal(reader[5]) } : new JobCalculations();
        }

        private static System.Data.Common.DbCommand JobCommand(BrareTraEntities context, string sql, int jobId)
        {
            var command = context.Database.Connection.CreateCommand();
            command.CommandText = sql;
            var parameter = command.CreateParameter();
            parameter.ParameterName = "@jobId";
            parameter.Value = jobId;
            command.Parameters.Add(parameter);
            return command;
        }
        #endregion Data Retrival

        #region Exporter Service Management
        // Exporters are stored as task definitions (class JobMergeExport), the JSON of the exporter.
        public ValidateResult CreateExport(JobMergeExporter toCreate)
        {
            var result = new ValidateResult();

            using (var uow = CreateUnitOfWork())
            {
                var repo = this.CreateJobMergeExporterRepo(uow);
                var validateResult = toCreate.Validate();
                if (validateResult.IsSuccess == false)
                {
                    // Validation runs before anything is created. A failed
                    // validation is returned as it is and nothing is saved.
                    return validateResult;
                }
                
                // ToDefinition serializes the exporter. Name and IsSchedulable are also set on the
                // record itself, and GetExport reads the name back from there.
                var definition = toCreate.ToDefinition();
                definition.Name = toCreate.Name;
                definition.IsSchedulable = toCreate.IsSchedulable;
                repo.Create(definition);

                // The id is known once the definition is stored.
                toCreate.TaskId = definition.TaskId;
                result.SavedId = definition.TaskId;
                return result;
            }            
        }

        public ValidateResult UpdateExport(JobMergeExporter toUpdate)
        {
            using (var uow = CreateUnitOfWork())
            {
                var repo = this.CreateJobMergeExporterRepo(uow);

                // Only the name and the exporter's settings are copied onto the stored record.
                var existing = repo.Get(toUpdate.TaskId);
                var validateResult = toUpdate.Validate();
                if (validateResult.IsSuccess == false)
                {
                    return validateResult;
                }
                
                existing.Name = toUpdate.Name;
                // A fresh definition is built only for its blob; the stored record keeps its id
                // and its other columns.
                existing.TaskDefinitionBlob = toUpdate.ToDefinition().TaskDefinitionBlob;

                repo.Update(existing);

                var result = new ValidateResult();
                return result;
            }            
        }

        public ValidateResult UpdateLastExported(int exportId, DateTime lastExported)
        {
            using (var uow = CreateUnitOfWork())
            {
                var repo = this.CreateJobMergeExporterRepo(uow);

                var existing = repo.Get(exportId);
                // The stored exporter takes the time; its other settings stay as stored.
                var export = PATask.FromDefinition<JobMergeExporter>(existing);
                export.LastExported = lastExported;
                existing.TaskDefinitionBlob = export.ToDefinition().TaskDefinitionBlob;

                repo.Update(existing);

                var result = new ValidateResult();
                return result;
            }            
        }

        /// <summary>
        /// For callers that expect an exception: a failed update throws InvalidOperationException,
        /// with every error message joined by spaces.
        /// </summary>
        public void Attach(JobMergeExporter toUpdate)
        {
            var result = UpdateExport(toUpdate);
            if (!result.Success)
                throw new InvalidOperationException(string.Join(" ", result.Errors.Select(e => e.Message)));
        }

        /// <summary>
        /// Creates an empty override list when the exporter has none, then lets
        /// UpdateFieldMergeCodeOverrides change it. The exporter is saved through UpdateExport only
        /// when that succeeds; otherwise the failing result is returned and nothing is written.
        /// </summary>
        public ValidateResult OverrideExportFieldMergeCode(int exportId, int fieldId, string mergeCode)
        {
            var existing = GetExport(exportId);
            existing.OverriddenFieldMergeCodes = existing.OverriddenFieldMergeCodes ?? new List<CustomFieldMergeCode>();
            var result = UpdateFieldMergeCodeOverrides(fieldId, mergeCode, existing.OverriddenFieldMergeCodes);
            return result.Success ? UpdateExport(existing) : result;
        }

        public ValidateResult DeleteExport(int taskId)
        {
            using (var uow = CreateUnitOfWork())
            {
                var repo = this.CreateJobMergeExporterRepo(uow);
                repo.Delete(taskId);

                var result = new ValidateResult();
                return result;
            }
        }

        public List<PATaskWithStatus> GetExportersWithStatus()
        {
            using (var uow = CreateUnitOfWork())
            {
                var taskRepo = this.CreateJobMergeExporterRepo(uow);
                // Each task's Task is cast to JobMergeExporter to drop those flagged IsDeleted.
                // The cast expects every JobMergeExport task to deserialize to that type.
                return taskRepo.ListWithStatus(PATaskClass.JobMergeExport).Select(o => new PATaskWithStatus(o)).Where(o => !((JobMergeExporter)o.Task).IsDeleted).ToList();
            }            
        }

        public PATaskWithStatus GetExportWithStatus(int exportId)
        {
            using (var uow = CreateUnitOfWork())
            {
                var repo = this.CreateJobMergeExporterRepo(uow);
                var task = repo.GetWithNewestStatus(exportId);
                return task == null ? null : new PATaskWithStatus(task);
            }
        }


        public JobMergeExporter GetExport(int exportId)
        {
            using (var uow = CreateUnitOfWork())
            {
                var repo = this.CreateJobMergeExporterRepo(uow);
                var definition = repo.Get(exportId);
                // TaskId and Name come from the record, where CreateExport and UpdateExport keep
                // the name. A null from FromDefinition skips the copy and is returned as null.
                var result = PATask.FromDefinition<JobMergeExporter>(definition);
                if (result != null)
                {
                    result.TaskId = definition.TaskId;
                    result.Name = definition.Name;
                }

                return result;
            }            
        }

        public JobMergeExporter GetExportWithFieldMergeCodes(int exportId, out List<CustomFieldMergeCode> mergeCodes)
        {
            var result = GetExport(exportId);
            // The out list holds every merged code, overridden ones included even when custom
            // fields are off.
            mergeCodes = GetExportFieldMergeCodesAll(result);
            return result;
        }
        #endregion Exporter Service Management

        #region Custom Fields
        /// <summary>
        /// The defaults with the exporter's overrides laid over them; the overridden ones only when
        /// the exporter includes custom fields.
        /// </summary>
        public List<CustomFieldMergeCode> GetExportFieldMergeCodes(JobMergeExporter exporter)
        {
            var results = GetExportFieldMergeCodesAll(exporter);
            if (!exporter.IncludeCustomFields)
            {
                // Example: defaults for fields 1 and 2, with field 2 overridden, give both when
                // IncludeCustomFields is true but only field 1 when it is false.
                results = results.Where(o => !o.Overridden).ToList();
            }

            return results;
        }

        /// <summary>
        /// Unlike GetExportFieldMergeCodes, this returns every code whether or not custom fields
        /// are included.
        /// </summary>
        public List<CustomFieldMergeCode> GetExportFieldMergeCodesAll(JobMergeExporter exporter)
        {
            // Overrides are matched to the defaults by FieldId and edit those entries in place.
            // Example: an override for field 7 replaces field 7's code and marks it Overridden. An
            // override with no matching default is dropped, and when defaults share a FieldId only
            // the first one changes. A null override list counts as none.
            var results = GetDefaultFieldMergeCodes();
            foreach (var o in exporter.OverriddenFieldMergeCodes ?? new List<CustomFieldMergeCode>())
            {
                var merge = results.FirstOrDefault(m => m.FieldId == o.FieldId);
                if (merge != null)
                {
                    merge.MergeCode = o.MergeCode;
                    merge.Overridden = true;
                }
            }

            return results;
        }
        #endregion Custom Fields
    }
}
