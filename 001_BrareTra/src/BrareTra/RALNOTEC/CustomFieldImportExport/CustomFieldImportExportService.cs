using System.Collections.Generic;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    // Common names BrareTra.Common here, not BrareTra.RALNOTEC.Common
    using Common = BrareTra.Common;

    /// <summary>
    /// Manages the importer and exporter tasks and their status through the shared task service
    /// (PATaskService): each is a stored task definition (class CustomFieldImport or
    /// CustomFieldExport) that the task runner runs on its schedules.
    /// </summary>
    public class CustomFieldImportExportService : BaseService, ICustomFieldImportExportService
    {
        #region Constructor

        public CustomFieldImportExportService() : base() { }
        public CustomFieldImportExportService(Common.DataLayer.IUnitOfWorkFactory unitOfWorkFactory, Common.DataLayer.IRepositoryFactory repositoryFactory) : base(unitOfWorkFactory, repositoryFactory) { }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stores a validated importer as a task definition; the importer gets its new id.
        /// </summary>
        public ValidateResult CreateImporter(BaseCustomFieldImporter toCreate)
        {
            return new PATaskService(_unitOfWorkFactory, _repositoryFactory).Store(toCreate, false);
        }

        /// <summary>
        /// Stores a validated importer's settings and name on its task definition.
        /// </summary>
        public ValidateResult UpdateImporter(BaseCustomFieldImporter toUpdate)
        {
            return Update(toUpdate, "No custom field import has the id.");
        }

        public ValidateResult UpdateExportName(int id, string name)
        {
            BaseCustomFieldExporter export = GetExporter(id);
            if (export == null)
            {
                ValidateResult result = new ValidateResult();
                result.AddError("No custom field export has the id.", "TaskId");
                return result;
            }
            export.Name = name;
            return UpdateExporter(export);
        }

        public ValidateResult UpdateImportName(int id, string name)
        {
            BaseCustomFieldImporter import = GetImporter(id);
            if (import == null)
            {
                ValidateResult result = new ValidateResult();
                result.AddError("No custom field import has the id.", "TaskId");
                return result;
            }
            import.Name = name;
            return UpdateImporter(import);
        }

        /// <summary>
        /// Stores a validated importer's or exporter's settings and name on its task definition,
        /// which must be of the task's own class.
        /// </summary>
        private ValidateResult Update(BaseCustomFieldImportExportTask toUpdate, string notFound)
        {
            ValidateResult result = toUpdate.Validate();
            if (!result.Success)
                return result;
            using (IUnitOfWork uow = _unitOfWorkFactory.CreateUnitOfWork())
            {
                IPATaskRepository tasks = _repositoryFactory.Create<IPATaskRepository>(uow);
                PATaskDefinition definition = tasks.Get(toUpdate.TaskId);
                if (definition == null || definition.TaskClass != toUpdate.TaskClass)
                {
                    result.AddError(notFound, "TaskId");
                    return result;
                }
                definition.TaskDefinitionBlob = toUpdate.ToDefinition().TaskDefinitionBlob;
                definition.Name = toUpdate.Name;
                definition.SendEmailNotification = toUpdate.SendEmailNotification;
                tasks.Update(definition);
            }
            return result;
        }

        /// <summary>
        /// Changes a stored importer's file format: the format stored under ImportType picks the
        /// importer's class, which reads the same settings.
        /// </summary>
        public ValidateResult UpdateImportImporter(int id, PACustomFieldImporterType importerType)
        {
            return UpdateKind(id, PATaskClass.CustomFieldImport, "ImportType", (int)importerType, "No custom field import has the id.");
        }

        /// <summary>
        /// Changes a stored exporter's file format (stored under ExportType).
        /// </summary>
        public ValidateResult UpdateExportExporter(int id, PACustomFieldExporterType exporterType)
        {
            return UpdateKind(id, PATaskClass.CustomFieldExport, "ExportType", (int)exporterType, "No custom field export has the id.");
        }

        /// <summary>
        /// Stores the kind under its name in the task's definition, reads the task back as the
        /// kind's class and stores it as that class writes itself, once it validates.
        /// </summary>
        private ValidateResult UpdateKind(int id, PATaskClass taskClass, string kindName, int kind, string notFound)
        {
            var result = new ValidateResult();
            using (IUnitOfWork uow = _unitOfWorkFactory.CreateUnitOfWork())
            {
                IPATaskRepository tasks = _repositoryFactory.Create<IPATaskRepository>(uow);
                PATaskDefinition definition = tasks.Get(id);
                if (definition == null || definition.TaskClass != taskClass)
                {
                    result.AddError(notFound, "id");
                    return result;
                }
                var blob = Newtonsoft.Json.Linq.JObject.Parse(definition.TaskDefinitionBlob);
                blob[kindName] = kind;
                definition.TaskDefinitionBlob = blob.ToString(Newtonsoft.Json.Formatting.None);
                PATask task = PATaskService.FromDefinition(definition);
                result = task.Validate();
                if (!result.Success)
                    return result;
                definition.TaskDefinitionBlob = task.ToDefinition().TaskDefinitionBlob;
                tasks.Update(definition);
            }
            return result;
        }

        /// <summary>
        /// The stored importer with the id (its Id the task's); null when no importer has it.
        /// </summary>
        public BaseCustomFieldImporter GetImporter(int id)
        {
            using (IUnitOfWork uow = _unitOfWorkFactory.CreateUnitOfWork())
                return WithId(PATaskService.FromDefinition(_repositoryFactory.Create<IPATaskRepository>(uow).Get(id)) as BaseCustomFieldImporter);
        }

        /// <summary>
        /// The screens name an import or export by Id, which is its task's id.
        /// </summary>
        private static T WithId<T>(T task) where T : BaseCustomFieldImportExportTask
        {
            if (task != null)
                task.Id = task.TaskId;
            return task;
        }

        public Tasks.PATaskWithStatus GetImporterWithStatus(int id)
        {
            return null;
        }

        /// <summary>
        /// Returns null, not an empty list, so callers must check before iterating.
        /// </summary>
        public List<BaseCustomFieldImporter> GetImporters()
        {
            return null;
        }

        /// <summary>
        /// Every stored importer with its latest run (Status null when it never ran).
        /// </summary>
        public List<Tasks.PATaskWithStatus> ListImportersWithStatus()
        {
            return new PATaskService(_unitOfWorkFactory, _repositoryFactory).ListWithStatus(PATaskClass.CustomFieldImport);
        }

        /// <summary>
        /// Stores a validated exporter as a task definition; the exporter gets its new id.
        /// </summary>
        public ValidateResult CreateExporter(BaseCustomFieldExporter toCreate)
        {
            return new PATaskService(_unitOfWorkFactory, _repositoryFactory).Store(toCreate, false);
        }

        /// <summary>
        /// Stores a validated exporter's settings and name on its task definition.
        /// </summary>
        public ValidateResult UpdateExporter(BaseCustomFieldExporter toUpdate)
        {
            return Update(toUpdate, "No custom field export has the id.");
        }

        /// <summary>
        /// Returns null, not an empty list, so callers must check before iterating.
        /// </summary>
        public List<BaseCustomFieldExporter> GetExporters()
        {
            return null;
        }

        /// <summary>
        /// Every stored exporter with its latest run (Status null when it never ran).
        /// </summary>
        public List<Tasks.PATaskWithStatus> ListExportersWithStatus()
        {
            return new PATaskService(_unitOfWorkFactory, _repositoryFactory).ListWithStatus(PATaskClass.CustomFieldExport);
        }


        /// <summary>
        /// The stored exporter with the id (its Id the task's); null when no exporter has it.
        /// </summary>
        public BaseCustomFieldExporter GetExporter(int id)
        {
            using (IUnitOfWork uow = _unitOfWorkFactory.CreateUnitOfWork())
                return WithId(PATaskService.FromDefinition(_repositoryFactory.Create<IPATaskRepository>(uow).Get(id)) as BaseCustomFieldExporter);
        }

        public Tasks.PATaskWithStatus GetExporterWithStatus(int id)
        {
            return ListExportersWithStatus().Find(e => e.Task.TaskId == id);
        }

        /// <summary>
        /// One call serves both importers and exporters, looked up by id alone: the task
        /// definition with its schedules goes; any other task is left.
        /// </summary>
        public ValidateResult DeleteImporterExporter(int id)
        {
            PATaskDefinition definition;
            using (IUnitOfWork uow = _unitOfWorkFactory.CreateUnitOfWork())
                definition = _repositoryFactory.Create<IPATaskRepository>(uow).Get(id);
            if (definition == null || (definition.TaskClass != PATaskClass.CustomFieldImport && definition.TaskClass != PATaskClass.CustomFieldExport))
            {
                ValidateResult result = new ValidateResult();
                result.AddError("No custom field import or export has the id.", "id");
                return result;
            }
            return new PATaskService(_unitOfWorkFactory, _repositoryFactory).DeleteTask(id);
        }

        #endregion
    }
}
