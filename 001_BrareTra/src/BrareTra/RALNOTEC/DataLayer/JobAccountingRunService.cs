using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.Common.Extensions;
using BrareTra.RALNOTEC.DataLayer.DataModel;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;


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
            results.SavedId = toCreate.JobAccountingRunId;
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
                return settingsUnitRO.Repository<JobAccountingRun>().Query(x => x.TaskStatusId == taskStatusId).FirstOrDefault();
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
                return settingsUnitRO.Repository<JobAccountingRun>().Query().OrderByDescending(x => x.AccountedDate).ToList();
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
            // The run's jobs are marked accounted by the job repository's stored procedure
            // (stp_ud_job_accounted); the run records how many and succeeds.
            var count = _unitOfWorkFactory.Read(_repositoryFactory, (IJobRepository repo) => repo.SetFinishedAccounting(accountingRunId));
            using (var settingsUnit = _unitOfWorkFactory.CreateUnitOfWork<DataModelContainer>())
            {
                var run =
                    settingsUnit.Repository<JobAccountingRun>()
                        .Query(x => x.JobAccountingRunId == accountingRunId)
                        .FirstOrDefault();
                // If no run has this id, FirstOrDefault gives null and this line throws a
                // NullReferenceException; no error result is returned.
                run.AccountedJobCount = count;
                run.Success = true;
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
        /// The newest accounting run
        /// </summary>
        public JobAccountingRun GetLatestRun()
        {
            return GetAccountingRuns().FirstOrDefault();
        }

        /// <summary>
        /// Start an accounting run: a run record under a task status of its own; its jobs are
        /// marked accounted (stp_ud_job_accounted) and the status ends Successful, or Unsuccessful
        /// with the error.
        /// </summary>
        /// <returns>false when the latest run is still running</returns>
        public bool StartTask()
        {
            var taskService = new PATaskService(_unitOfWorkFactory, _repositoryFactory);
            if (RunningStatus(taskService) != null)
                return false;

            var status = new PATaskStatus { Name = "Accounting run", TaskClass = PATaskClass.JobAccountingRun, State = PATaskState.Running, StartTimeStamp = DateTime.Now };
            taskService.CreateStatus(status);
            var run = new JobAccountingRun { AccountedDate = DateTime.Now, TaskStatusId = status.TaskStatusId };
            CreateAccountingRun(run);
            try
            {
                MarkRunAsFinished(run.JobAccountingRunId);
                status.State = PATaskState.Successful;
            }
            catch (Exception ex)
            {
                status.State = PATaskState.Unsuccessful;
                status.Message = ex.Message;
            }
            status.EndTimeStamp = DateTime.Now;
            taskService.UpdateStatus(status);
            return true;
        }

        /// <summary>
        /// Stop the latest accounting run's task
        /// </summary>
        public void StopTask()
        {
            var taskService = new PATaskService(_unitOfWorkFactory, _repositoryFactory);
            var running = RunningStatus(taskService);
            if (running != null)
                taskService.CancelStatus(running.TaskStatusId);
        }

        /// <summary>
        /// The latest run's task status while it runs; null when none runs
        /// </summary>
        private PATaskStatus RunningStatus(PATaskService taskService)
        {
            var latest = GetLatestRun();
            var status = latest == null || !latest.TaskStatusId.HasValue ? null : taskService.GetStatusById(latest.TaskStatusId.Value);
            return status != null && status.State == PATaskState.Running ? status : null;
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
                        .Query(x => x.JobAccountingRunId == toUpdate.JobAccountingRunId)
                        .FirstOrDefault();

                // Only these four fields are copied from toUpdate; every other column keeps its
                // stored value. A missing Id leaves accountingRun null and this line throws.
                accountingRun.AccountedDate = toUpdate.AccountedDate;
                accountingRun.AccountedJobCount = toUpdate.AccountedJobCount;
                accountingRun.Success = toUpdate.Success;
                accountingRun.TaskStatusId = toUpdate.TaskStatusId;

                settingsUnit.Repository<JobAccountingRun>().Update(accountingRun);
                settingsUnit.SaveChanges();
            }

            return results;
        }
    }
}
