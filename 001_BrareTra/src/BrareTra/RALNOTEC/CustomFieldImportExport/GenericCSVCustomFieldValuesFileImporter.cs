using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
        /// <summary>
        /// Provides a custom field import task class for generic CSV files.
        /// </summary>
        public class GenericCSVCustomFieldValuesFileImporter : PA5CustomFieldValuesFileImporter
        {
            public override PACustomFieldImporterType ImportType { get { return PACustomFieldImporterType.GenericCSVFile; } }
        }
}
