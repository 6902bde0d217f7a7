using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.CustomFieldImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    /// <summary>
    /// Provides easier access to the types we're interested in
    /// </summary>
    public abstract class ImporterFactory
    {
        /// <summary>
        /// Converts the polymorphic object to a derived one
        /// </summary>
        /// <param name="importer"></param>
        /// <returns></returns>
        public static dynamic ToDerived(BaseCustomFieldImporter importer)
        {
            return importer;
        }

        public static dynamic ToDerived(BaseCustomFieldImporterViewModel model)
        {
            return model;
        }

        /// <summary>
        /// Gets an importer mapper for the timport type
        /// </summary>
        /// <param name="importerType"></param>
        /// <returns></returns>
        public static dynamic GetMapper(PACustomFieldImporterType importerType)
        {
            switch (importerType)
            {
                case PACustomFieldImporterType.PA4ValuesFile:
                    return new PA4ValuesFileImporterMapper();
                case PACustomFieldImporterType.PA5ValuesFile:
                    return new PA5ValuesFileImporterMapper();
                case PACustomFieldImporterType.PA6ValuesFile:
                    return new PA6ValuesFileImporterMapper();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the appropriate configuration view name
        /// </summary>
        /// <param name="importerType"></param>
        /// <param name="forEdit"></param>
        /// <returns></returns>
        public static string GetConfigView(PACustomFieldImporterType importerType, bool forEdit)
        {
            string basename;
            switch (importerType)
            {
                case PACustomFieldImporterType.PA4ValuesFile:
                    basename = "ImporterConfigurations/_PA4ValuesFile";
                    break;
                case PACustomFieldImporterType.PA5ValuesFile:
                    basename = "ImporterConfigurations/_PA5ValuesFile";
                    break;
                case PACustomFieldImporterType.PA6ValuesFile:
                    basename = "ImporterConfigurations/_PA6ValuesFile";
                    break;
                default:
                    // Unlisted types return null here rather than a view name missing its suffix.
                    return null;
            }
            // The suffix picks the edit or create variant, e.g. PA5ValuesFile with forEdit true
            // gives "ImporterConfigurations/_PA5ValuesFileEdit".
            return basename + (forEdit ? "Edit" : "Create");
        }
        
        /// <summary>
        /// Creates a new instance of a strongly typed view model for the importer type
        /// </summary>
        /// <param name="importerType"></param>
        /// <returns></returns>
        public static dynamic CreateViewModel(PACustomFieldImporterType importerType)
        {
            switch (importerType)
            {
                case PACustomFieldImporterType.PA4ValuesFile:
                    return new PA4ValuesFileImporterViewModel();
                case PACustomFieldImporterType.PA5ValuesFile:
                    return new PA5ValuesFileImporterViewModel();
                case PACustomFieldImporterType.PA6ValuesFile:
                    return new PA6ValuesFileImporterViewModel();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Creates a new instance of a strongly typed object for the importer type
        /// </summary>
        /// <param name="importerType"></param>
        /// <returns></returns>
        public static dynamic CreateDomainModel(PACustomFieldImporterType importerType)
        {
            switch (importerType)
            {
                case PACustomFieldImporterType.PA4ValuesFile:
                    return new PA4CustomFieldValuesFileImporter();
                case PACustomFieldImporterType.PA5ValuesFile:
                    return new PA5CustomFieldValuesFileImporter();
                case PACustomFieldImporterType.PA6ValuesFile:
                    return new PA6CustomFieldValuesFileImporter();
                default:
                    return null;
            }
        }
    }
}
