using Newtonsoft.Json;
using NLog;
using BrareTra.RALNOTEC.Configuration;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    /// <summary>
    /// Base class for all Tasks that are Custom Field Importers.
    /// </summary>
    public abstract class BaseCustomFieldImporter : BaseCustomFieldImportExportTask
    {
        /// <summary>
        /// If true, old values for field values not included from their current state in the input file will be set
        /// to their default value.  If false, active field values whose values are not in the source file will be archived.
        /// </summary>
        public bool OverrideExisting { get; set; }

        /// <summary>
        /// If true, any leftover existing child field values whose parent field value is inactive will be set to inactive.
        /// </summary>
        public bool SetMissingInactive { get; set; }

        /// <summary>
        /// A source from which to read Custom Field Value data.
        /// </summary>
        public IImportSource Source { get; set; }

        public override bool IsSchedulable => true;

        public override PATaskClass TaskClass => PATaskClass.CUSTOM_FIELD_IMPORTER;

        public abstract PACustomFieldImporterType ImportType { get; }

        /// <summary>
        /// Looks up which importer types the configuration allows for a field type, keyed by the
        /// enum name.
        /// </summary>
        public static List<PACustomFieldImporterType> GetValidImporterTypes(PACustomFieldType type)
        {
            // Throws if the product definition key is missing; the value is expected to be a JSON
            // array of importer type names.
            return JsonConvert.DeserializeObject<List<PACustomFieldImporterType>>(SC.ConfigManager.ProductDefinitions[
                $"CUSTOM_FIELD_IMPORTER_TYPES_FOR_FIELD_TYPE_{type.ToString()}"].Value);
        }

        /// <summary>
        /// Looks up the configured source types for an importer type, keyed by its enum name.
        /// </summary>
        public static List<PAImportSourceType> GetValidSourceTypes(PACustomFieldImporterType type)
        {
            return JsonConvert.DeserializeObject<List<PAImportSourceType>>(SC.ConfigManager.ProductDefinitions[
                $"CUSTOM_FIELD_IMPORT_TYPES_FOR_IMPORTER_TYPE_{type.ToString()}"].Value);
        }

        protected BaseCustomFieldImporter()
            : base()
        { }
    }
}
