using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    /// <summary>
    /// Manages the importer and exporter tasks and their status through the shared task service
    /// base.
    /// </summary>
    public class CustomFieldImportExportService : Tasks.BasePATaskService, ICustomFieldImportExportService
    {
        #region Constructor

        public CustomFieldImportExportService() : base() { }
        public CustomFieldImportExportService(Common.DataLayer.IUnitOfWorkFactory unitOfWorkFactory, Common.DataLayer.IRepositoryFactory repositoryFactory) : base(unitOfWorkFactory, repositoryFactory) { }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns null rather than a ValidateResult, so callers must handle a null result.
        /// </summary>
        public ValidateResult CreateImporter(BaseCustomFieldImporter toCreate)
        {
            return null;
        }

        public ValidateResult UpdateImporter(BaseCustomFieldImporter toUpdate)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any id, including an id that exists.
        /// </summary>
        public BaseCustomFieldImporter GetImporter(int id)
        {
            return null;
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
        /// Returns null, not an empty list, so callers must check before iterating.
        /// </summary>
        public List<Tasks.PATaskWithStatus> ListImportersWithStatus()
        {
            return null;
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
