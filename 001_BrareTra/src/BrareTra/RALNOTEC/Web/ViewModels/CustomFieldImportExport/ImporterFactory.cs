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
                case PACustomFieldImporterType.BrareTra4File:
                    return new PA4ValuesFileImporterMapper();
                case PACustomFieldImporterType.BrareTra5File:
                    return new PA5ValuesFileImporterMapper();
                case PACustomFieldImporterType.LanneTiaFile:
                    return new PA6ValuesFileImporterMapper();
                case PACustomFieldImporterType.ZalnoBexFile:
                    return new PA7ValuesFileImporterMapper();
                case PACustomFieldImporterType.GenericCSVFile:
                    return new GenericCSVValuesFileImporterMapper();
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
                case PACustomFieldImporterType.BrareTra4File:
                    basename = "ImporterConfigurations/_PA4ValuesFile";
                    break;
                case PACustomFieldImporterType.BrareTra5File:
                    basename = "ImporterConfigurations/_PA5ValuesFile";
                    break;
                case PACustomFieldImporterType.LanneTiaFile:
                    basename = "ImporterConfigurations/_PA6ValuesFile";
                    break;
                default:
                    // Unlisted types return null here rather than a view name missing its suffix.
                    return null;
            }
            // The suffix picks the edit or create variant, e.g. BrareTra5File with forEdit true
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
                case PACustomFieldImporterType.BrareTra4File:
                    return new PA4ValuesFileImporterViewModel();
                case PACustomFieldImporterType.BrareTra5File:
                    return new PA5ValuesFileImporterViewModel();
                case PACustomFieldImporterType.LanneTiaFile:
                    return new PA6ValuesFileImporterViewModel();
                case PACustomFieldImporterType.ZalnoBexFile:
                    return new PA7ValuesFileImporterViewModel();
                case PACustomFieldImporterType.GenericCSVFile:
                    return new GenericCSVValuesFileImporterViewModel();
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
                case PACustomFieldImporterType.BrareTra4File:
                    return new PA4CustomFieldValuesFileImporter();
                case PACustomFieldImporterType.BrareTra5File:
                    return new PA5CustomFieldValuesFileImporter();
                case PACustomFieldImporterType.LanneTiaFile:
                    return new PA6CustomFieldValuesFileImporter();
                case PACustomFieldImporterType.ZalnoBexFile:
                    return new PACustomFieldValuesFileImporter();
                case PACustomFieldImporterType.GenericCSVFile:
                    return new GenericCSVCustomFieldValuesFileImporter();
                default:
                    return null;
            }
        }
    }
}
