using System.Web.Mvc;
using System.Web.UI.WebControls;
using AutoMapper;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    /// <summary>
    /// Factory class for creating the different custom field importer and exporter view models
    /// </summary>
    public abstract class ExporterFactory
    {
        #region Mapping helper methods
        /// <summary>
        /// Takes a base field exporter, and returns a child implementation of that domain model.
        /// </summary>
        public static dynamic ToDerived(RALNOTEC.CustomFieldImportExport.BaseCustomFieldExporter model)
        {
            return null;
        }

        /// <summary>
        /// Takes a base field exporter view model, and returns a child implementation of that view model.
        /// </summary>
        public static dynamic ToDerived(BaseCustomFieldExporterViewModel model)
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Returns the mapper used to map the given field exporter type to the equivalent view model
        /// </summary>
        public static dynamic GetMapper(RALNOTEC.CustomFieldImportExport.PACustomFieldExporterType exporterType)
        {
            return null;
        }

        /// <summary>
        /// Returns the partial view that should be used for configuring the given PACustomFieldExportType
        /// </summary>
        public static string GetConfigView(RALNOTEC.CustomFieldImportExport.PACustomFieldExporterType exporterType, bool forEdit)
        {
            return null;
        }

        /// <summary>
        /// Create new view model for specified exporter type
        /// </summary>
        public static dynamic CreateViewModel(RALNOTEC.CustomFieldImportExport.PACustomFieldExporterType exporterType)
        {
            switch (exporterType)
            {
                case RALNOTEC.CustomFieldImportExport.PACustomFieldExporterType.ZalnoBexFile:
                    return new PA7ValuesFileExporterViewModel();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Creates a new domain model based on the given exporter type
        /// </summary>
        public static dynamic CreateDomainModel(RALNOTEC.CustomFieldImportExport.PACustomFieldExporterType exporterType)
        {
            switch (exporterType)
            {
                case RALNOTEC.CustomFieldImportExport.PACustomFieldExporterType.ZalnoBexFile:
                    return new RALNOTEC.CustomFieldImportExport.PA7CustomFieldValuesFileExporter();
                default:
                    return null;
            }
        }
    }
}
