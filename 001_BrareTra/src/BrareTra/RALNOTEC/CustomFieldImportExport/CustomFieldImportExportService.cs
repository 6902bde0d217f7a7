using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    /// <summary>
    /// Manages the importer and exporter tasks and their status: each is a stored task definition
    /// (class CustomFieldImport or CustomFieldExport) that the task runner runs on its schedules.
    /// </summary>
    public class CustomFieldImportExportService : BaseService, ICustomFieldImportExportService
    {
        #region Constructor

        public CustomFieldImportExportService() : base() { }
        public CustomFieldImportExportService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory) : base(unitOfWorkFactory, repositoryFactory) { }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stores a validated importer as a task definition; the importer gets its new id.
        /// </summary>
        public ValidateResult CreateImporter(BaseCustomFieldImporter toCreate)
        {
            return new PATaskService(_unitOfWorkFactory, _repositoryFactory).Store(toCreate, false);
        }

        public ValidateResult UpdateImporter(BaseCustomFieldImporter toUpdate)
        {
            return null;
        }

        /// <summary>
        /// The stored importer with the id; null when no importer has it.
        /// </summary>
        public BaseCustomFieldImporter GetImporter(int id)
        {
            using (IUnitOfWork uow = _unitOfWorkFactory.CreateUnitOfWork())
                return PATaskService.FromDefinition(_repositoryFactory.Create<IPATaskRepository>(uow).Get(id)) as BaseCustomFieldImporter;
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
            using (IUnitOfWork uow = _unitOfWorkFactory.CreateUnitOfWork())
                return _repositoryFactory.Create<IPATaskRepository>(uow).ListWithStatus(PATaskClass.CustomFieldImport)
                    .Select(t => new PATaskWithStatus(t) { Task = PATaskService.FromDefinition(t.Definition), Status = t.Status }).ToList();
        }

        public ValidateResult CreateExporter(BaseCustomFieldExporter toCreate)
        {
            return null;
        }

        public ValidateResult UpdateExporter(BaseCustomFieldExporter toUpdate)
        {
            return null;
        }

        /// <summary>
        /// Returns null, not an empty list, so callers must check before iterating.
        /// </summary>
        public List<BaseCustomFieldExporter> GetExporters()
        {
            return null;
        }

        /// <summary>
        /// Returns null, not an empty list, so callers must check before iterating.
        /// </summary>
        public List<Tasks.PATaskWithStatus> ListExportersWithStatus()
        {
            return null;
        }


        public BaseCustomFieldExporter GetExporter(int id)
        {
            return null;
        }

        public Tasks.PATaskWithStatus GetExporterWithStatus(int id)
        {
            return null;
        }

        /// <summary>
        /// One call serves both importers and exporters, looked up by id alone; it returns null.
        /// </summary>
        public ValidateResult DeleteImporterExporter(int id)
        {
            return null;
        }

        #endregion
    }
}
