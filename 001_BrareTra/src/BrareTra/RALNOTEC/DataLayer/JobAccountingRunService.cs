using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.Common.Extensions;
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
            // No validation is done, so the result is always empty.
            _unitOfWorkFactory.Write<IJobAccountingRunRepository>(_repositoryFactory, repo => repo.Create(toCreate));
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
            return _unitOfWorkFactory.Read(_repositoryFactory, (IJobAccountingRunRepository repo) => repo.GetByStatusId(taskStatusId));
        }

        /// <summary>
        /// list all accounting runs
        /// </summary>
        /// <returns></returns>
        public List<JobAccountingRun> GetAccountingRuns()
        {
            // Loads every run with no filter or paging, so the list grows with the table.
            return _unitOfWorkFactory.Read(_repositoryFactory, (IJobAccountingRunRepository repo) => repo.ListAll());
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
            // The run's jobs are reset by the job repository's stored procedure (stp_ud_job_reset),
            // then the run record goes.
            _unitOfWorkFactory.Read(_repositoryFactory, (IJobRepository repo) => repo.ResetAccountedFlag(accountingRunId));
            _unitOfWorkFactory.Write<IJobAccountingRunRepository>(_repositoryFactory, repo => repo.Delete(accountingRunId));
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
            _unitOfWorkFactory.Write<IJobAccountingRunRepository>(_repositoryFactory, repo =>
            {
                var run = repo.Get(accountingRunId);
                // If no run has this id, run is null and this line throws a NullReferenceException;
                // no error result is returned.
                run.AccountedJobCount = count;
                run.Success = true;
            });
            // Always 0 once the save succeeds.
            return 0;
        }

        /// <summary>
        /// mark all accounting runs as pending (0)
        /// </summary>
        /// <returns></returns>
        public int MarkJobsAsPending()
        {
            // The job repository's stored procedure (stp_ud_job_accounting_flag) marks them.
            return _unitOfWorkFactory.Read(_repositoryFactory, (IJobRepository repo) => repo.SetPendingAccounting());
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

            _unitOfWorkFactory.Write<IJobAccountingRunRepository>(_repositoryFactory, repo =>
            {
                var accountingRun = repo.Get(toUpdate.JobAccountingRunId);

                // Only these fields are copied from toUpdate; a missing Id leaves accountingRun
                // null and this line throws.
                accountingRun.AccountedDate = toUpdate.AccountedDate;
                accountingRun.AccountedJobCount = toUpdate.AccountedJobCount;
                accountingRun.Success = toUpdate.Success;
                accountingRun.TaskStatusId = toUpdate.TaskStatusId;
            });

            return results;
        }
    }
}
