using System;
using System.Collections.Generic;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.JobExport
{
    /// <summary>
    /// Stored job exporters: each is a task definition of class JobExport that the task runner
    /// runs on its schedules (004's JobExportService is another task model and stays out).
    /// </summary>
    public class JobExportService : IJobExportService
    {
        private readonly IPATaskService _taskService;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IRepositoryFactory _repositoryFactory;

        public JobExportService(IPATaskService taskService)
        {
            _taskService = taskService;
            _unitOfWorkFactory = new UnitOfWorkFactory();
            _repositoryFactory = new RepositoryFactory();
        }

        public ValidateResult Create(BaseJobExporter toCreate)
        {
            return new PATaskService(_unitOfWorkFactory, _repositoryFactory).Store(toCreate, false);
        }

        /// <summary>
        /// Stores a validated exporter's settings, columns, criteria and name on its task definition.
        /// </summary>
        public ValidateResult Update(BaseJobExporter toUpdate)
        {
            return new PATaskService(_unitOfWorkFactory, _repositoryFactory).Update(toUpdate, "No job export has the id.");
        }

        public ValidateResult Delete(int id)
        {
            return _taskService.DeleteTask(id);
        }

        public BaseJobExporter Get(int id)
        {
            return _taskService.GetTask(id) as BaseJobExporter;
        }

        /// <summary>
        /// The export's latest run; null when it never ran.
        /// </summary>
        public PATaskStatus GetTaskStatusOfExport(int exportId)
        {
            using (IUnitOfWork uow = _unitOfWorkFactory.CreateUnitOfWork())
                return _repositoryFactory.Create<IPATaskStatusRepository>(uow).GetNewest(exportId);
        }

        /// <summary>
        /// Runs the export now: a one-off schedule due now, which the task runner starts; null when
        /// no export has the id.
        /// </summary>
        public PATaskWithStatus StartTask(int exportId)
        {
            BaseJobExporter export = Get(exportId);
            if (export == null)
                return null;
            _taskService.Schedule(exportId);
            return new PATaskWithStatus(null)
            {
                Task = export,
                Status = new PATaskStatus { TaskId = exportId, Name = export.Name, TaskClass = export.TaskClass, State = PATaskState.WaitingToRun }
            };
        }

        /// <summary>
        /// Every stored exporter with its latest run.
        /// </summary>
        public List<PATaskWithStatus> ListWithStatus()
        {
            return new PATaskService(_unitOfWorkFactory, _repositoryFactory).ListWithStatus(PATaskClass.JobExport);
        }

        public ValidateResult StopTask(int taskStatusId)
        {
            return _taskService.CancelStatus(taskStatusId);
        }

        public BaseJobExporter GetAccountingExport() { throw new NotSupportedException(); }
        public PATaskWithStatus GetAccountingExportWithStatus() { throw new NotSupportedException(); }
        public PATaskWithStatus GetExportWithStatus(int id) { throw new NotSupportedException(); }
        public bool AccountingExportExists() { throw new NotSupportedException(); }
    }
}
