using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.Common.Extensions;
using BrareTra.RALNOTEC.DataLayer.DataModel;
using BrareTra.RALNOTEC.Models;


namespace BrareTra.RALNOTEC.DataLayer
{
    public class JobAccountingRunService : BaseService, IJobAccountingRunService
    {
        public JobAccountingRunService()
            : base(new DefaultUnitOfWorkFactory(), new DefaultRepositoryFactory())
        {
        }

        public JobAccountingRunService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {

        }

        /// <summary>
        /// Create a accounting run
        /// </summary>
        /// <param name="toCreate"></param>
        /// <returns></returns>
        public ValidateResult CreateAccountingRun(JobAccountingRun toCreate)
        {
            var results = new ValidateResult();

            using (var settingsUnit = _unitOfWorkFactory.CreateUnitOfWork<DataModelContainer>())
            {
                // toCreate is added as the entity itself, not copied, so the caller's instance is
                // tracked by this unit of work until it is disposed.
                settingsUnit.Repository<JobAccountingRun>().Add(toCreate);
                settingsUnit.SaveChanges();
            }

            // No validation is done, so the result is always empty.
            return results;
        }

        /// <summary>
        /// Get a accounting run
        /// </summary>
        /// <param name="taskStatusId"></param>
        /// <returns></returns>
        public JobAccountingRun GetAccountingRun(int taskStatusId)
        {
            // A read-uncommitted unit of work can return a run that another transaction has not
            // committed yet.
            using (var settingsUnitRO = _unitOfWorkFactory.CreateReadUncommittedUnitOfWork<DataModelContainer>())
            {
                return settingsUnitRO.Repository<JobAccountingRun>().Query(x => x.Id == taskStatusId).FirstOrDefault();
            }
        }

        /// <summary>
        /// list all accounting runs
        /// </summary>
        /// <returns></returns>
        public List<JobAccountingRun> GetAccountingRuns()
        {
            using (var settingsUnitRO = _unitOfWorkFactory.CreateReadUncommittedUnitOfWork<DataModelContainer>())
            {
                // Loads every run with no filter or paging, so the list grows with the table.
                return settingsUnitRO.Repository<JobAccountingRun>().Query().ToList();
            }
        }

        /// <summary>
        /// Revert a accounting run
        /// sets back any jobs as unprocessed and deletes the accounting run record
        /// </summary>
        /// <param name="accountingRunId"></param>
        /// <returns></returns>
        public ValidateResult RevertAccountingRun(int accountingRunId)
        {
            var results = new ValidateResult();

            // All the reverting is done by the RevertAccountingRun stored procedure. The returned
            // result is always empty, so callers never see a validation error from here.
            using (var settingsUnit = _unitOfWorkFactory.CreateUnitOfWork<DataModelContainer>())
            {
                //reset jobs to Printed = 3
                settingsUnit.SPExecuteNonQuery("RevertAccountingRun", new
                {
                    AccountingRunId = accountingRunId
                });
            }

            return results;
        }

        /// <summary>
        /// Mark accounting run as finished
        /// </summary>
        /// <param name="accountingRunId"></param>
        /// <returns></returns>
        public int MarkRunAsFinished(int accountingRunId)
        {
            using (var settingsUnit = _unitOfWorkFactory.CreateUnitOfWork<DataModelContainer>())
            {
                var run =
                    settingsUnit.Repository<JobAccountingRun>()
                        .Query(x => x.Id == accountingRunId)
                        .FirstOrDefault();
                // If no run has this id, FirstOrDefault gives null and this line throws a
                // NullReferenceException; no error result is returned.
                run.Status = (int)AccountingRunStatus.Complete;
                settingsUnit.Repository<JobAccountingRun>().Update(run);
                settingsUnit.SaveChanges();
                // Always 0 once the save succeeds.
                return 0;
            }

        }

        /// <summary>
        /// mark all accounting runs as pending (0)
        /// </summary>
        /// <returns></returns>
        public int MarkJobsAsPending()
        {
            using (var settingsUnit = _unitOfWorkFactory.CreateUnitOfWork<DataModelContainer>())
            {
                // The stored procedure runs exactly 1000 times within one unit of work. The count
                // is fixed and does not depend on how many jobs remain.
                for (int ix = 0; ix < 1000; ix++)
                {
                    settingsUnit.SPExecuteNonQuery("sp_UpdatePendingJobs");
                }
                // Always 0, whatever the stored procedure calls did.
                return 0;
            }
        }

        /// <summary>
        /// update an accounting run
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        public ValidateResult UpdateAccountingRun(JobAccountingRun toUpdate)
        {
            var results = new ValidateResult();

            using (var settingsUnit = _unitOfWorkFactory.CreateUnitOfWork<DataModelContainer>())
            {
                var accountingRun =
                    settingsUnit.Repository<JobAccountingRun>()
                        .Query(x => x.Id == toUpdate.Id)
                        .FirstOrDefault();

                // Only these four fields are copied from toUpdate; every other column keeps its
                // stored value. A missing Id leaves accountingRun null and this line throws.
                accountingRun.JobsOverWatermark = toUpdate.JobsOverWatermark;
                accountingRun.Status = toUpdate.Status;
                accountingRun.AdvancedSettings = toUpdate.AdvancedSettings;
                accountingRun.WatermarkLevel = toUpdate.WatermarkLevel;

                settingsUnit.Repository<JobAccountingRun>().Update(accountingRun);
                settingsUnit.SaveChanges();
            }

            return results;
        }
    }
}
