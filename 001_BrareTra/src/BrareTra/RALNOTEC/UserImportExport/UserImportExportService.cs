/*
 * Stores user importers and exporters as task definitions and reads them back, all through one
 * PATaskService. Create and Update pass the task straight to the task service and return its
 * ValidateResult. Lookups cast the stored task to the wanted type, so an id that belongs to
 * another kind of task reads as null. The WithStatus variants add the newest run found for the
 * task. Delete first checks that the id is an import or export task. The directory clean-up
 * members throw NotSupportedException on every call.
 */
using System;
using System.Collections.Generic;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.UserImportExport
{
    /// <summary>
    /// Stored user importers and exporters: each is a task definition of class UserImport or
    /// UserExport that the task runner runs on its schedules (the user import/export screen).
    /// </summary>
    public class UserImportExportService : IUserImportExportService
    {
        /// <summary>
        /// The only dependency; every member below works through this one task service.
        /// </summary>
        private readonly PATaskService _taskService;

        /// <summary>
        /// The parameterless constructor builds its own factories, so callers that can't inject
        /// them still get a working service.
        /// </summary>
        public UserImportExportService() : this(new UnitOfWorkFactory(), new RepositoryFactory()) { }

        public UserImportExportService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
            // The factories are handed to the task service and not kept here.
            _taskService = new PATaskService(unitOfWorkFactory, repositoryFactory);
        }

        public ValidateResult CreateImporter(UserImporter toCreate)
        {
            return _taskService.Store(toCreate, false);
        }

        public ValidateResult UpdateImporter(UserImporter toUpdate)
        {
            // The text passed with the task is the message given to the task service for this
            // update.
            return _taskService.Update(toUpdate, "No user import has the id.");
        }

        public ValidateResult UpdateRunningImporter(UserImporter toUpdate)
        {
            // Takes the same path as UpdateImporter; a running importer gets no extra handling
            // here.
            return UpdateImporter(toUpdate);
        }

        /// <summary>
        /// Deletes a stored user importer or exporter with its schedules; another task's id is refused.
        /// </summary>
        public ValidateResult DeleteImporterExporter(int id)
        {
            // The is test is false both for a missing task and for a task of another class, so
            // both return the same error, keyed to "id".
            if (!(_taskService.GetTask(id) is BaseUserImportExportTask))
            {
                var refused = new ValidateResult();
                refused.AddError("No user import or export has the id.", "id");
                return refused;
            }
            return _taskService.DeleteTask(id);
        }

        public UserImporter GetImporter(int id)
        {
            // With as, a task of another type and a missing task both give null.
            return _taskService.GetTask(id) as UserImporter;
        }

        public PATaskWithStatus GetImporterWithStatus(int id)
        {
            // A null importer goes through WithStatus, which returns null for it.
            return WithStatus(GetImporter(id));
        }

        public List<PATaskWithStatus> ListImporterWithStatus()
        {
            // Filters the stored tasks by class UserImport.
            return _taskService.ListWithStatus(PATaskClass.UserImport);
        }

        public ValidateResult CreateExporter(BaseUserExporter toCreate)
        {
            // Stores any exporter through its base type.
            return _taskService.Store(toCreate, false);
        }

        public ValidateResult UpdateExporter(BaseUserExporter toUpdate)
        {
            return _taskService.Update(toUpdate, "No user export has the id.");
        }

        public List<PATaskWithStatus> ListExporterWithStatus()
        {
            return _taskService.ListWithStatus(PATaskClass.UserExport);
        }

        public BaseUserExporter GetExporter(int id)
        {
            return _taskService.GetTask(id) as BaseUserExporter;
        }

        public PATaskWithStatus GetExporterWithStatus(int id)
        {
            return WithStatus(GetExporter(id));
        }

        /// <summary>The task with its newest run (Status null when it never ran); null without a task.</summary>
        private PATaskWithStatus WithStatus(PATask task)
        {
            if (task == null)
                return null;
            int taskStatusId;
            bool repeatJob;
            // Only the status id is used below; repeatJob is filled by the out call and then left
            // unread.
            _taskService.GetStatus(task.TaskId, out taskStatusId, out repeatJob);
            // A status id of 0 stands for no run, so Status stays null; any other id is loaded as
            // the newest status.
            return new PATaskWithStatus(null) { Task = task, Status = taskStatusId == 0 ? null : _taskService.GetStatusById(taskStatusId) };
        }

        // The directory clean-up task (004's ActiveDirectoryCleanupTask) does nothing, and no screen
        // or task calls these members.
        public ValidateResult CreateActiveDirectoryCleanupTask() { throw new NotSupportedException(); }
        public ValidateResult DeleteActiveDirectoryCleanupTask() { throw new NotSupportedException(); }
        public ActiveDirectoryCleanupTask GetActiveDirectoryCleanUpTask() { throw new NotSupportedException(); }
        public PATaskSchedule GetActiveDirectoryCleanupTaskSchedule() { throw new NotSupportedException(); }
        public PATaskStatus GetLastActiveDirectoryCleanupTaskStatus() { throw new NotSupportedException(); }
        public PATaskResult CleanupActiveDirectoryUsers(IPATaskLogger logger) { throw new NotSupportedException(); }
        public ValidateResult UpdateActiveDirectoryCleanupSchedule(PATaskSchedule toUpdate) { throw new NotSupportedException(); }
    }
}
