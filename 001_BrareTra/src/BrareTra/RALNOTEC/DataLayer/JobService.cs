/*
 * Costs, stores and logs print jobs, and manages pending jobs, job events and job activities in
 * the database. CreateJob costs a job with Calculate, checks and charges the user's allowance, and
 * saves the job. It then fills in the cost columns with SQL, removes the pending job the new job
 * came from, and adds a JobPrinted event. The commit methods turn pending jobs into jobs through
 * CreateJob and then attach custom field values. Reads and writes go either through repositories
 * or straight to the entity context and SQL, and each helper call opens and disposes its own unit
 * of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Jobs, pending jobs and job events (tables Job, PendingJob, JobEvent; read and written through
    /// their repositories, but for the costed job's save), written from the client web API's calls (JobsController, PendingJobsController) after 004's
    /// JobService (another design, see README): a job is costed from its cost drivers, checked
    /// against and charged to its user's page allowance, stored and logged as a JobPrinted event.
    /// Each call opens its own unit of work. The members nothing in the build calls (activities,
    /// commits of pending jobs, searches) answer NotSupportedException.
    /// </summary>
    public class JobService : BaseService, IJobService
    {
        /// <summary>
        /// Uses the default factories; the other constructor lets callers pass their own to
        /// BaseService.
        /// </summary>
        public JobService()
            : base(new UnitOfWorkFactory(), new RepositoryFactory())
        {
        }

        public JobService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
        }

        /// <summary>
        /// Casts the unit of work to BrareTraUnitOfWork to reach its entity context, so the factory
        /// must produce that type or the cast throws. Nothing is committed.
        /// </summary>
        private T Read<T>(Func<BrareTraEntities, T> read)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return read(((BrareTraUnitOfWork)unitOfWork).DataContext);
        }

        /// <summary>
        /// Repository reads and writes are routed through the factory's Read and Write with the
        /// repository factory, which choose the repository from the lambda's type.
        /// </summary>
        private T Read<TRepository, T>(Func<TRepository, T> read) where TRepository : class
        {
            return _unitOfWorkFactory.Read(_repositoryFactory, read);
        }

        private void Write<TRepository>(Action<TRepository> write) where TRepository : class
        {
            _unitOfWorkFactory.Write(_repositoryFactory, write);
        }

        /// <summary>
        /// Commits only after the lambda returns. When the lambda throws, the unit of work is
        /// disposed without a commit.
        /// </summary>
        private void Write(Action<BrareTraEntities> write)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                write(((BrareTraUnitOfWork)unitOfWork).DataContext);
                unitOfWork.Commit();
            }
        }

        /// <summary>
        /// Pages and cost of a job from its cost drivers and the user's and process's modifiers:
        /// the imposed black-and-white and colour pages, priced at the drivers' unit costs plus
        /// the added cost.
        /// </summary>
        private static JobCalculations Calculate(JobCostDrivers drivers, params CostModifier[] modifiers)
        {
            // Without cost drivers the job gets a new JobCalculations and no pricing is done.
            if (drivers == null)
                return new JobCalculations();
            // Null modifiers are dropped before the drivers calculate, because a job's user or
            // process modifier may be missing.
            var calcs = drivers.Calculate(modifiers.Where(m => m != null).ToList());
            calcs.PhysicalBWPages = calcs.BWImposedCount;
            calcs.PhysicalColorPages = calcs.ColorImposedCount;
            calcs.PhysicalPages = calcs.ImposedCount;
            // Logical pages are the black-and-white and colour imposed counts added together.
            calcs.LogicalPages = calcs.BWImposedCount + calcs.ColorImposedCount;
            // Example: 10 black-and-white pages at 0.05, 2 colour pages at 0.20 and an added cost
            // of 0.50 give 0.50 + 0.40 + 0.50 = 1.40.
            calcs.TotalCost = calcs.BWImposedCount * calcs.BWUnitCost + calcs.ColorImposedCount * calcs.ColorUnitCost + calcs.AddedCost;
            return calcs;
        }

        #region Create methods

        public ValidateResult CreateJob(Job toCreate, PAJobBalanceOption balanceOption = PAJobBalanceOption.CheckAndUpdate, int previousPendingId = 0)
        {
            var result = new ValidateResult();
            // The costing is done before any database work and kept on the job, so the caller can
            // see it even when the save fails.
            var calcs = toCreate.CalculatedValues = Calculate(toCreate.CostDrivers, toCreate.UserModifier, toCreate.ProcessModifier);
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var db = ((BrareTraUnitOfWork)unitOfWork).DataContext;
                var user = db.Users.Find(toCreate.UserId);
                if (user == null)
                {
                    result.AddError("User Not Found", "UserId");
                    // Returns before anything is changed or committed.
                    return result;
                }

                // The allowance is checked (CheckAndUpdate) and charged (and UpdateOnly) before the
                // job is saved; a job over the allowance is not saved.
                if (balanceOption == PAJobBalanceOption.CheckAndUpdate && user.BalanceExceeded(calcs))
                {
                    // The error is marked as a Balance error, so callers can tell it apart from
                    // other validation failures.
                    result.AddError("No allowance remaining", "BWCost", ValidationErrorType.Balance);
                    return result;
                }
                // The allowance is charged by physical pages, which are the imposed counts set in
                // Calculate.
                if (balanceOption != PAJobBalanceOption.Ignore)
                    user.DeductFromBalance(calcs.PhysicalBWPages, calcs.PhysicalColorPages);
                user.DateLastPrint = toCreate.DatePrinted;
                var printer = db.Printers.Find(toCreate.DeviceId);
                // A job whose device is not a stored printer is still saved; only the printer's
                // last-job date is skipped.
                if (printer != null)
                    printer.DateLastJob = toCreate.DatePrinted;

                // A job without a company takes its user's company.
                if (toCreate.CompanyId == 0)
                    toCreate.CompanyId = user.CompanyId;
                toCreate.DateModified = DateTime.Now;
                toCreate.ColorPages = calcs.ColorImposedCount;
                toCreate.BWPages = calcs.BWImposedCount;
                db.Jobs.Add(toCreate);
                // This first commit stores the job, the user's balance and the dates, and gives
                // the job the JobId that the SQL below needs.
                unitOfWork.Commit();

                // Runs at once, outside the entity save, and writes the cost columns. Copies is at
                // least 1: no drivers, or drivers with 0 copies, store 1.
                db.Database.ExecuteSqlCommand("UPDATE Job SET Copies = @copies, LogicalPages = @logical, PhysicalPages = @physical, TotalCost = @cost, BWUnitCost = @bwUnit, ColorUnitCost = @colorUnit, AddedCost = @added WHERE JobId = @jobId",
                    new System.Data.SQLite.SQLiteParameter("@copies", toCreate.CostDrivers == null ? 1 : Math.Max(1, toCreate.CostDrivers.Copies)),
                    new System.Data.SQLite.SQLiteParameter("@logical", calcs.LogicalPages),
                    new System.Data.SQLite.SQLiteParameter("@physical", calcs.PhysicalPages),
                    new System.Data.SQLite.SQLiteParameter("@cost", calcs.TotalCost),
                    new System.Data.SQLite.SQLiteParameter("@bwUnit", calcs.BWUnitCost),
                    new System.Data.SQLite.SQLiteParameter("@colorUnit", calcs.ColorUnitCost),
                    new System.Data.SQLite.SQLiteParameter("@added", calcs.AddedCost),
                    new System.Data.SQLite.SQLiteParameter("@jobId", toCreate.JobId));

                // The pending job it was saved as is committed now.
                var pending = previousPendingId > 0 ? db.PendingJobs.Find(previousPendingId) : null;
                // A pending id that is 0 or not found is passed over.
                if (pending != null)
                    db.PendingJobs.Remove(pending);
                db.JobEvents.Add(new JobEvent(PAJobEventType.JobPrinted, user.UserId, user.UserName,
                    new JobSubmission { DocumentName = toCreate.DocumentName }, calcs, toCreate.JobId));
                // This second commit stores the removal of the pending job and the JobPrinted
                // event; the job itself was already stored by the first commit.
                unitOfWork.Commit();
            }
            return result;
        }

        public ValidateResult CreatePendingJob(PendingJob toCreate)
        {
            var result = new ValidateResult();
            // The user is checked in one unit of work and the pending job is created in another.
            if (Read(db => db.Users.Find(toCreate.UserId)) == null)
            {
                result.AddError("User Not Found", "UserId");
                return result;
            }
            Write<IPendingJobRepository>(repo => repo.Create(toCreate));
            return result;
        }

        public void CreateEvent(JobEvent toCreate)
        {
            // An event without a date is dated now.
            if (toCreate.EventDate == default(DateTime))
                toCreate.EventDate = DateTime.Now;
            Write<IJobEventRepository>(repo => repo.Create(toCreate));
        }

        public void CreateEvent(PAJobEventType eventType, int userId, JobSubmission jobDetails, int referenceId = 0, JobCalculations previouslyCalced = null, PAJobCancellationReason cancelReason = PAJobCancellationReason.None, string customCancelMessage = null)
        {
            var user = Read(db => db.Users.Find(userId));
            // When the user is not found, the event is recorded with a null user name.
            CreateEvent(eventType, userId, user == null ? null : user.UserName, jobDetails, referenceId, previouslyCalced, cancelReason, customCancelMessage);
        }

        public void CreateEvent(PAJobEventType eventType, int userId, string userName, JobSubmission jobDetails, int referenceId = 0, JobCalculations previouslyCalced = null, PAJobCancellationReason cancelReason = PAJobCancellationReason.None, string customCancelEvent = null)
        {
            // Without figures of its own, the event carries those of the job as submitted.
            var calcs = previouslyCalced ?? (jobDetails == null ? null : Calculate(jobDetails.CostDrivers, jobDetails.UserModifier, jobDetails.ProcessModifier));
            // The event is built from the submission, the figures, the reference and the
            // cancellation details.
            CreateEvent(new JobEvent(eventType, userId, userName, jobDetails, calcs, referenceId, cancelReason, customCancelEvent));
        }

        public ValidateResult BulkCreateJob(Job toCreate)
        {
            throw new NotSupportedException();
        }

        public ValidateResult BulkCreatePendingJob(PendingJob toCreate)
        {
            throw new NotSupportedException();
        }

        public ValidateResult CreateActivity(JobActivity toCreate)
        {
            if (toCreate.ActivityDate == default(DateTime))
                toCreate.ActivityDate = DateTime.Now;
            Write<IJobActivityRepository>(repo => repo.Create(toCreate));
            // SavedId holds the activity's JobActivityId as it stands after the write.
            return new ValidateResult { SavedId = toCreate.JobActivityId };
        }

        #endregion

        #region Select methods

        public List<JobEvent> GetEvents(int forUserId = 0, DateTime? newerThan = null, PAJobEventType? eventType = null)
        {
            return Read((IJobEventRepository repo) => repo.List(forUserId, newerThan, eventType));
        }

        public List<JobEvent> GetEvents(int pageNumber, int pageSize, out int totalCount, int forUserId = 0, DateTime? newerThan = null, PAJobEventType? eventType = null)
        {
            // A lambda can't capture an out parameter, so the count goes into a local variable and
            // is copied into totalCount afterwards.
            int count = 0;
            var found = Read((IJobEventRepository repo) => repo.ListPaged(pageNumber, pageSize, out count, forUserId, newerThan, eventType));
            totalCount = count;
            return found;
        }

        public List<JobEvent> SearchJobEvents(JobEventSearchCriteria searchCriteria, PagingInfo pageInfo, out int totalCount)
        {
            int count = 0;
            var found = Read((IJobEventRepository repo) => repo.ListForSearch(searchCriteria, pageInfo, out count));
            totalCount = count;
            return found;
        }

        /// <summary>
        /// The newest activity of the spool job on the queue and machine, taken away (null when
        /// there is none).
        /// </summary>
        public JobActivity GetDeleteMatchingActivity(JobActivity toMatch)
        {
            JobActivity found = null;
            // The lookup and the delete run in one Write, so a returned activity has already been
            // removed from the database.
            Write<IJobActivityRepository>(repo =>
            {
                found = repo.Get(toMatch.QueueId, toMatch.MachineName, toMatch.SpoolJobId);
                if (found != null)
                    repo.Delete(found.JobActivityId);
            });
            return found;
        }

        public Job GetJob(int jobId)
        {
            return Read((IJobRepository repo) => repo.Get(jobId));
        }

        public List<PendingJob> GetPendingJobsForUser(int userId)
        {
            return Read((IPendingJobRepository repo) => repo.ListForUser(userId));
        }

        public PendingJob GetPendingJob(int pendingJobId)
        {
            return Read((IPendingJobRepository repo) => repo.Get(pendingJobId));
        }

        public List<PendingJobListItem> SearchPendingJobs(PendingJobSearchCriteria searchCriteria, PagingInfo pageInfo, out int totalJobs)
        {
            int count = 0;
            var found = Read((IPendingJobRepository repo) => repo.ListForSearch(searchCriteria, pageInfo, out count));
            totalJobs = count;
            return found;
        }

        public List<PendingJob> GetPendingJobs()
        {
            return Read((IPendingJobRepository repo) => repo.ListAll());
        }

        public int GetJobCountForPrinter(int id)
        {
            return Read((IJobRepository repo) => repo.CountJobsForPrinter(id));
        }

        #endregion

        #region Delete methods

        public void DeleteJob(int jobId)
        {
            // The repository is given a Job that holds only the JobId.
            Write<IJobRepository>(repo => repo.Delete(new Job { JobId = jobId }));
        }

        public void DeletePendingJob(int pendingJobId)
        {
            DeletePendingJobs(new[] { pendingJobId });
        }

        /// <summary>
        /// The pending jobs of these ids that are stored (an id of none is passed over).
        /// </summary>
        public void DeletePendingJobs(int[] pendingJobIds)
        {
            // Only stored ids are deleted. Example: asked for {3, 9} with {1, 3} stored, only 3 is
            // deleted.
            Write<IPendingJobRepository>(repo => repo.Delete(repo.ListAll().Select(p => p.PendingJobId).Where(pendingJobIds.Contains).ToArray()));
        }

        public void DeleteAllPendingJobs()
        {
            // by id: the repository's DeleteAll is T-SQL (DELETE without FROM) that SQLite can't run
            Write<IPendingJobRepository>(repo => repo.Delete(repo.ListAll().Select(p => p.PendingJobId).ToArray()));
        }

        public void DeleteEvents(DateTime olderThan)
        {
            Write<IJobEventRepository>(repo => repo.DeleteOlderThan(olderThan));
        }

        public void DeleteAllActivities()
        {
            Write<IJobActivityRepository>(repo => repo.DeleteAll());
        }

        #endregion

        #region Misc. methods

        public ValidateResult VerifyJobBalances(Job toVerify)
        {
            throw new NotSupportedException();
        }

        public bool IgnoreDisconnectedJob(DateTime printedOn, string logicalKey, ClientSettings settings = null)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Commit methods

        public ValidateResult BulkCreateJobFromPending(List<int> pendingJobIds, List<CustomFieldValue> customFieldValues)
        {
            var result = new ValidateResult();
            // Each pending job is saved in its own units of work, so jobs saved before a failure
            // stay saved; errors are gathered and the loop goes on.
            foreach (int pendingJobId in pendingJobIds)
            {
                var pendingJob = GetPendingJob(pendingJobId);
                if (pendingJob == null)
                {
                    result.AddError("Pending job not found", "PendingJobId");
                    continue;
                }
                int createdJobId;
                result.Merge(CreateJobFromPending(pendingJob, customFieldValues, out createdJobId));
            }
            return result;
        }

        /// <summary>
        /// The pending job is saved as a job (costed and charged as CreateJob does) and removed; the
        /// job carries the custom field values given (table JobCustomValue).
        /// </summary>
        public ValidateResult CreateJobFromPending(PendingJob pendingJob, List<CustomFieldValue> customFieldValues, out int createdJobId)
        {
            // The pending job's id is passed to CreateJob, so the pending job is removed in the
            // same unit of work as the JobPrinted event.
            var job = new Job(PendingJob.ToSubmission(pendingJob));
            var result = CreateJob(job, PAJobBalanceOption.CheckAndUpdate, pendingJob.PendingJobId);
            // Set from job.JobId whether or not the save succeeded.
            createdJobId = job.JobId;
            // Custom field values are attached only to a job that was saved, and only when values
            // were given.
            if (result.Success && customFieldValues != null && customFieldValues.Any())
                result.Merge(UpdateJobCustomFields(job, customFieldValues));
            return result;
        }

        /// <summary>
        /// Every pending job is saved as a job with the custom field values given.
        /// </summary>
        public ValidateResult CommitAllPendingJobs(List<CustomFieldValue> customFieldValues)
        {
            // Every stored pending job, whatever its user, is committed with the same custom field
            // values.
            return BulkCreateJobFromPending(GetPendingJobs().Select(p => p.PendingJobId).ToList(), customFieldValues);
        }

        public bool CheckPendingJobsBelongToUser(List<int> pendingJobIds, int userId)
        {
            // True when none of the listed ids belongs to another user. Ids that are not stored,
            // and an empty list, give true.
            return Read(db => !db.PendingJobs.Any(p => pendingJobIds.Contains(p.PendingJobId) && p.UserId != userId));
        }

        #endregion

        #region Update methods

        public void UpdatePrinterLastJob(Job job)
        {
            throw new NotSupportedException();
        }

        public ValidateResult Save(Job toSave)
        {
            return UpdateJob(toSave);
        }

        public ValidateResult UpdateJob(Job toUpdate)
        {
            // As at CreateJob, the job's user must exist; its counts and cost stay as stored.
            var result = new ValidateResult();
            if (Read(db => db.Users.Find(toUpdate.UserId)) == null)
            {
                result.AddError("User Not Found", "UserId");
                return result;
            }
            toUpdate.DateModified = DateTime.Now;
            // The job is attached as Modified, so every mapped column is written from the caller's
            // object.
            Write(db => db.Entry(toUpdate).State = System.Data.Entity.EntityState.Modified);
            return result;
        }

        /// <summary>
        /// The job's values of the fields given are replaced by those values (table JobCustomValue,
        /// one a field); none (null) removes all of the job's values.
        /// </summary>
        public ValidateResult UpdateJobCustomFields(Job toUpdate, List<CustomFieldValue> customFieldValues)
        {
            var result = new ValidateResult();
            Write(db =>
            {
                var job = new System.Data.SQLite.SQLiteParameter("@jobId", toUpdate.JobId);
                // Only a null list deletes the job's values. An empty list deletes nothing and
                // inserts nothing, but the job is still stamped below.
                if (customFieldValues == null)
                    db.Database.ExecuteSqlCommand("DELETE FROM JobCustomValue WHERE JobId = @jobId", job);
                // INSERT OR REPLACE replaces a row that clashes with the table's unique key, so a
                // field given again overwrites its earlier value.
                foreach (var value in customFieldValues ?? new List<CustomFieldValue>())
                    db.Database.ExecuteSqlCommand("INSERT OR REPLACE INTO JobCustomValue (JobId, FieldId, ValueId, Code, Description) VALUES (@jobId, @fieldId, @valueId, @code, @description)",
                        new System.Data.SQLite.SQLiteParameter("@jobId", toUpdate.JobId), new System.Data.SQLite.SQLiteParameter("@fieldId", value.FieldId),
                        new System.Data.SQLite.SQLiteParameter("@valueId", value.ValueId), new System.Data.SQLite.SQLiteParameter("@code", value.Code),
                        new System.Data.SQLite.SQLiteParameter("@description", value.Description));
                // The job is stamped with the current time and its own UserModified. All these
                // statements run in one Write, so they are committed together.
                db.Database.ExecuteSqlCommand("UPDATE Job SET DateModified = @now, UserModified = @user WHERE JobId = @jobId",
                    new System.Data.SQLite.SQLiteParameter("@now", DateTime.Now), new System.Data.SQLite.SQLiteParameter("@user", toUpdate.UserModified),
                    new System.Data.SQLite.SQLiteParameter("@jobId", toUpdate.JobId));
            });
            return result;
        }

        public ValidateResult UpdateJobProcess(int deviceId, string computerName, DateTime datePrinted, string documentName, string processName)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The jobs' black-and-white and colour pages are priced at the costs given (a null cost: at
        /// the unit cost the job was priced at) and their total cost is that price again.
        /// </summary>
        public ValidateResult UpdatePriceOverrides(IEnumerable<int> jobIds, decimal? bwCost, decimal? colorCost, string updatedBy)
        {
            // No extra condition: every listed job is updated, and a null cost also clears that
            // override.
            return UpdatePriceOverrides(jobIds, bwCost, colorCost, updatedBy, "");
        }

        /// <summary>
        /// The jobs' overrides are removed (those with one): their pages are priced at their unit costs again.
        /// </summary>
        public ValidateResult RemovePriceOverrides(IEnumerable<int> jobIds, string updatedBy)
        {
            // The added condition limits the update to jobs that have an override, so jobs without
            // one keep their DateModified and UserModified.
            return UpdatePriceOverrides(jobIds, null, null, updatedBy, " AND (BwCostOverride IS NOT NULL OR ColorCostOverride IS NOT NULL)");
        }

        public void UpdateJobCosts(int jobId, Company company, int? cfPos, int? cfNewValueId)
        {
            CustomFieldValue value = cfNewValueId.HasValue ? Read(db => db.CustomFieldValues.Find(cfNewValueId.Value)) : null;
            // The new value is applied only when it exists, a position is given, and its field's
            // ListPosition equals that position.
            if (value != null && cfPos.HasValue && Read(db => db.CustomFields.Find(value.FieldId))?.ListPosition == cfPos.Value)
                UpdateJobCustomFields(Read(db => db.Jobs.Find(jobId)), new List<CustomFieldValue> { value });
            Write(db =>
            {
                // Unit costs become the company's costs, and the total uses any override first.
                // Example: 10 black-and-white pages with no override at 0.05, plus 2 colour pages
                // with an override of 0.30, give 0.50 + 0.60 + AddedCost.
                db.Database.ExecuteSqlCommand("UPDATE Job SET BWUnitCost = @bw, ColorUnitCost = @color, "
                    + "TotalCost = BWPages * COALESCE(BwCostOverride, @bw) + ColorPages * COALESCE(ColorCostOverride, @color) + AddedCost WHERE JobId = @jobId",
                    new System.Data.SQLite.SQLiteParameter("@bw", company.BWCost), new System.Data.SQLite.SQLiteParameter("@color", company.ColorCost),
                    new System.Data.SQLite.SQLiteParameter("@jobId", jobId));
            });
        }

        private ValidateResult UpdatePriceOverrides(IEnumerable<int> jobIds, decimal? bwCost, decimal? colorCost, string updatedBy, string condition)
        {
            Write(db =>
            {
                // One UPDATE for each job id, all in a single commit. A null cost is sent as
                // DBNull, so COALESCE falls back to the job's unit cost. Example: bwCost 0.04 and
                // colorCost null, with 10 and 2 pages and a ColorUnitCost of 0.20, give 0.40 +
                // 0.40 + AddedCost.
                foreach (int jobId in jobIds)
                    db.Database.ExecuteSqlCommand("UPDATE Job SET BwCostOverride = @bw, ColorCostOverride = @color, "
                        + "TotalCost = BWPages * COALESCE(@bw, BWUnitCost) + ColorPages * COALESCE(@color, ColorUnitCost) + AddedCost, "
                        + "DateModified = @now, UserModified = @user WHERE JobId = @jobId" + condition,
                        new System.Data.SQLite.SQLiteParameter("@bw", (object)bwCost ?? DBNull.Value), new System.Data.SQLite.SQLiteParameter("@color", (object)colorCost ?? DBNull.Value),
                        new System.Data.SQLite.SQLiteParameter("@now", DateTime.Now), new System.Data.SQLite.SQLiteParameter("@user", updatedBy),
                        new System.Data.SQLite.SQLiteParameter("@jobId", jobId));
            });
            // The result is always successful; only an exception from the write reports failure.
            return new ValidateResult();
        }

        #endregion
    }
}
