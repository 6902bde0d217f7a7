/*
 * Manages saved job export definitions and keeps each export's scheduled task in step with the
 * stored record. Create and Update share one save path: it validates the exporter and its linked
 * tasks, writes the record inside a unit of work, commits, then re-reads the export and updates
 * its scheduled task. Delete removes the export's bound custom fields, its scheduled task and the
 * export row, then commits them together. Each public method opens its own unit of work and builds
 * repositories on it. Id 0 stands for the built-in accounting export, which ListWithStatus writes
 * to storage when no exports exist.
 */
namespace BrareTra.RALNOTEC.JobExport
{
    using System.Collections.Generic;
    using System.Linq;

    using BrareTra.Common.DataLayer;
    using BrareTra.RALNOTEC.DataLayer;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Tasks;

    /// <summary>
    /// The job export service.
    /// </summary>
    public class JobExportService : BasePATaskService, IJobExportService
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="JobExportService"/> class.
        /// </summary>
        public JobExportService()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JobExportService" /> class.
        /// </summary>
        /// <param name="unitOfWorkFactory">
        /// The unit of work factory.
        /// </param>
        /// <param name="repositoryFactory">
        /// The repository factory.
        /// </param>
        public JobExportService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The create.
        /// </summary>
        /// <param name="toCreate">
        /// The toCreate.
        /// </param>
        /// <returns>
        /// Returns a ValidateResult
        /// </returns>
        public ValidateResult Create(BaseJobExporter toCreate)
        {
            // Passing false as informalSave means the linked tasks are validated and the scheduled
            // task is updated after the commit.
            return this.InternalSave(toCreate, false);
        }

        /// <summary>
        /// The delete.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <returns>
        /// Returns a ValidateResult
        /// </returns>
        public ValidateResult Delete(int id)
        {
            // The result starts valid and only turns invalid when the export id is not found.
            var result = new ValidateResult(true);
            using (var unitOfWork = this.UnitOfWorkFactory.CreateUnitOfWork())
            {
                var customFieldRepository = this.RepositoryFactory.CreateCustomFieldRepository(unitOfWork);
                var jobExportRepository = this.RepositoryFactory.CreateJobExportRepository(unitOfWork);

                var export = jobExportRepository.GetJobExport(id);
                // An unknown id returns an error result before anything is deleted, so the unit of
                // work closes without SaveChanges.
                if (export == null)
                {
                    result.IsValid = false;
                    result.Errors.Add(new ValidateResult.ValidateError("Could not find specified export", "id", "Export Id"));
                    return result;
                }

                // The custom fields are found through the export's binding id, so every field
                // bound to this export is removed, not just the ones used as columns.
                var customFieldsToDelete = customFieldRepository.FindCustomFields(new JobCustomFieldSearchCriteria { BindingId = export.CustomFieldBindingId });
                foreach (var customField in customFieldsToDelete)
                {
                    customFieldRepository.DeleteJobCustomField(customField.JobCustomFieldId);
                }

                // The scheduled task is removed before the export row, while the export still
                // exists to build the task status from. The database deletes take effect only at
                // SaveChanges below.
                var exportWithStatus = this.GetTaskWithStatus(export);
                PATaskConfigurationUtility.DeleteScheduledTask(exportWithStatus);
                jobExportRepository.DeleteJobExport(id);

                unitOfWork.SaveChanges();
            }

            return result;
        }

        /// <summary>
        /// The get.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <returns>
        /// Returns a BaseJobExporter
        /// </returns>
        public BaseJobExporter Get(int id)
        {
            // Id 0 is not looked up in storage. It returns a fresh, unsaved accounting exporter
            // from GetAccountingExport.
            if (id == 0)
            {
                return this.GetAccountingExport();
            }

            using (var unitOfWork = this.UnitOfWorkFactory.CreateReadUnitOfWork())
            {
                var customFieldRepository = this.RepositoryFactory.CreateCustomFieldRepository(unitOfWork);
                var jobExportRepository = this.RepositoryFactory.CreateJobExportRepository(unitOfWork);

                var toReturn = jobExportRepository.GetJobExport(id);
                if (toReturn == null)
                {
                    return null;
                }

                // Columns are built from the custom fields bound to this export. If a column list
                // is already stored, it filters those fields.
                var customFields = customFieldRepository.FindCustomFields(new JobCustomFieldSearchCriteria { BindingId = toReturn.CustomFieldBindingId });

                // With no stored column list, every bound custom field becomes an export column.
                if (toReturn.Columns == null)
                {
                    foreach (var customField in customFields)
                    {
                        toReturn.AddExportColumn(customField);
                    }
                }
                else
                {
                    // Only bound fields named by a stored column are kept, plus any matching
                    // default fields. For example, with bound fields 5 and 7 and one stored column
                    // for field 5, only field 5 is kept and field 7 is dropped.
                    var exportColumns = customFields.Where(c => toReturn.Columns.Any(c1 => c1.CustomFieldId == c.JobCustomFieldId)).ToList();
                    exportColumns.AddRange(BaseJobExporter.DefaultCustomFields.Where(c => toReturn.Columns.Any(c1 => c1.CustomFieldId == c.JobCustomFieldId)));

                    foreach (var customField in exportColumns.Where(customField => toReturn.Columns.Any(c => c.CustomFieldId == customField.JobCustomFieldId)))
                    {
                        toReturn.AddExportColumn(customField);
                    }
                }
                
                return toReturn;
            }
        }

        /// <summary>
        /// The get with status.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <returns>
        /// Returns a PATaskWithStatus
        /// </returns>
        public PATaskWithStatus GetExportWithStatus(int id)
        {
            // This returns null for an unknown id. InternalSave relies on this method to re-read
            // the export after its commit.
            using (var unitOfWork = this.UnitOfWorkFactory.CreateReadUnitOfWork())
            {
                var jobExportRepository = this.RepositoryFactory.CreateJobExportRepository(unitOfWork);
                var toReturn = jobExportRepository.GetJobExport(id);
                if (toReturn == null)
                {
                    return null;
                }

                return this.GetTaskWithStatus(toReturn);
            }
        }

        /// <summary>
        /// The list.
        /// </summary>
        /// <returns>
        /// Returns a List of PATaskWithStatus
        /// </returns>
        public List<PATaskWithStatus> ListWithStatus()
        {
            using (var unitOfWork = this.UnitOfWorkFactory.CreateReadUnitOfWork())
            {
                var jobExportRepository = this.RepositoryFactory.CreateJobExportRepository(unitOfWork);
                var toReturn = jobExportRepository.GetJobExports();
                var exporters = new List<PATaskWithStatus>();

                // A null or empty list of exports triggers the creation of the accounting export,
                // so callers get at least one entry back.
                if (toReturn != null && toReturn.Any())
                {
                    foreach (var jobExporter in toReturn)
                    {
                        exporters.Add(this.GetTaskWithStatus(jobExporter));
                    }
                }
                else
                {
                    // Create the accounting export.
                    using (var uow = this.UnitOfWorkFactory.CreateUnitOfWork())
                    {
                        var repository = this.RepositoryFactory.CreateJobExportRepository(uow);
                        // CreateJobExport returns the new id. SaveChanges commits the record
                        // before it is read back by that id.
                        var exportId = repository.CreateJobExport(this.GetAccountingExport());
                        uow.SaveChanges();

                        // The new export is read back through the repository of the outer read
                        // unit of work, not the one that created it.
                        var export = jobExportRepository.GetJobExport(exportId);
                        exporters.Add(this.GetTaskWithStatus(export));
                    }
                }

                return exporters;
            }
        }

        /// <summary>
        /// The update.
        /// </summary>
        /// <param name="toUpdate">
        /// The toUpdate.
        /// </param>
        /// <returns>
        /// Returns a ValidateResult
        /// </returns>
        public ValidateResult Update(BaseJobExporter toUpdate)
        {
            // Update takes the same path as Create. InternalSave tells the two apart by whether
            // the exporter's Id is 0.
            return this.InternalSave(toUpdate, false);
        }

        /// <summary>
        /// The get accounting export.
        /// </summary>
        /// <returns>
        /// Returns a BaseJobExporter
        /// </returns>
        public BaseJobExporter GetAccountingExport()
        {
            // The accounting export is a string-delimited exporter with binding id 1, which Get
            // later uses to find its custom fields.
            var exporter = JobExporterFactory.GetJobExporter(PAJobExporterType.StringDelimited);
            exporter.Name = "Accounting Export";
            exporter.CustomFieldBindingId = 1;
            return exporter;
        }

        /// <summary>
        /// Returns a task with its status.
        /// </summary>
        /// <returns>
        /// Returns a <see cref="PATaskWithStatus"/>.
        /// </returns>
        public PATaskWithStatus GetAccountingExportWithStatus()
        {
            // Get(0) returns the accounting exporter built in memory, not one read from storage.
            var exporter = this.Get(0);
            return this.GetTaskWithStatus(exporter);
        }

        /// <summary>
        /// Returns whether the accounting export exists.
        /// </summary>
        /// <returns>Returns a <see cref="bool"/>.</returns>
        public bool AccountingExportExists()
        {
            // The result depends only on whether the factory returns an exporter for the
            // string-delimited type. Storage is not queried.
            var exporter = JobExporterFactory.GetJobExporter(PAJobExporterType.StringDelimited);
            return exporter != null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The internal save.
        /// </summary>
        /// <param name="toCreate">
        /// The toCreate.
        /// </param>
        /// <param name="informalSave">
        /// The informalSave.
        /// </param>
        /// <returns>
        /// Returns a ValidateResult
        /// </returns>
        private ValidateResult InternalSave(BaseJobExporter toCreate, bool informalSave)
        {
            var result = new ValidateResult(true);
            // A null result from Validate leaves the default valid result in place.
            var validateResult = toCreate.Validate();
            if (validateResult != null)
            {
                result = validateResult;
            }

            if (result.IsValid == false)
            {
                return result;
            }

            // Each linked task must pass EnumValidate unless informalSave is set. The first
            // failure returns an error before anything is written.
            if (toCreate.LinkedTasks != null && toCreate.LinkedTasks.Any())
            {
                foreach (PATaskClass task in toCreate.LinkedTasks)
                {
                    if (informalSave == false && task.EnumValidate() == false)
                    {
                        result.IsValid = false;
                        result.Errors.Add(new ValidateResult.ValidateError("Task validation message.", "task", "Task Model"));
                        return result;
                    }
                }
            }

            using (var unitOfWork = this.UnitOfWorkFactory.CreateUnitOfWork())
            {
                var customFieldRepository = this.RepositoryFactory.CreateCustomFieldRepository(unitOfWork);
                var jobExportRepository = this.RepositoryFactory.CreateJobExportRepository(unitOfWork);

                // A new export (Id 0) first gets a new custom field binding. An existing export
                // that is scheduled must already have a stored task class, or the save stops
                // without committing.
                if (toCreate.Id == 0)
                {
                    toCreate.CustomFieldBindingId = customFieldRepository.CreateJobBinding();
                }
                else if (toCreate.Scheduled && this.IsMissingTaskClass(toCreate))
                {
                    result.IsValid = false;
                    result.Errors.Add(new ValidateResult.ValidateError("In order to schedule a task it needs to be assigned to a task class.", "TaskClassTypeId", "Task Class"));
                    return result;
                }

                // For a new export, CreateJobExport's return value becomes the exporter's Id. The
                // scheduled-task update after the commit needs that Id.
                if (toCreate.Id == 0)
                {
                    toCreate.Id = jobExportRepository.CreateJobExport(toCreate);
                }
                else
                {
                    jobExportRepository.UpdateJobExport(toCreate);
                }

                // The binding and the export record are committed together here.
                unitOfWork.SaveChanges();
            }

            // The export is re-read after the commit, so the scheduled task is updated from the
            // saved state rather than from the object passed in.
            if (informalSave == false)
            {
                var taskWithStatus = this.GetExportWithStatus(toCreate.Id);
                PATaskConfigurationUtility.UpdateScheduledTask(taskWithStatus);
            }

            return result;
        }

        /// <summary>
        /// Returns whether the export has no task class assigned.
        /// </summary>
        /// <param name="toCreate">
        /// The toCreate.
        /// </param>
        /// <returns>
        /// Returns a bool
        /// </returns>
        private bool IsMissingTaskClass(BaseJobExporter toCreate)
        {
            // The task class is read from the stored record in its own unit of work. A task class
            // set only on the object being saved is therefore not seen by this check.
            using (var unitOfWork = this.UnitOfWorkFactory.CreateUnitOfWork())
            {
                var jobExportRepository = this.RepositoryFactory.CreateJobExportRepository(unitOfWork);
                var existing = jobExportRepository.GetJobExportTaskClass(toCreate.Id);
                return existing == null;
            }
        }

        #endregion
    }
}
