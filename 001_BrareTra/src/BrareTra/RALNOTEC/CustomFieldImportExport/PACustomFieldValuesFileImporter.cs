using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    /// <summary>
    /// Base for ZalnoBex files; the LanneTia importer derives from it, so changes here affect
    /// both types.
    /// </summary>
    public class PACustomFieldValuesFileImporter : CsvCustomFieldImporter
    {
        public override PACustomFieldImporterType ImportType { get { return PACustomFieldImporterType.ZalnoBexFile; } }

        private static readonly decimal pa6ValueBend = 0.0m;
        private static readonly decimal pa6ModifierBend = 0.0m;
        private static readonly decimal pa6NumberBend = 100.0m;

        public PACustomFieldValuesFileImporter() : base() { }
        public PACustomFieldValuesFileImporter(DataLayer.ICustomFieldService customFieldService) : base(customFieldService) { }

        /// <summary>
        /// Accepts any field count for every field type, so no entry is rejected on its column
        /// count.
        /// </summary>
        protected override bool EntryHasCorrectFieldCount(PACustomFieldType type, int fieldCount)
        {
            return true;
        }
        /// <summary>
        /// Reports success but hands back a null value, so callers must not assume a parent value
        /// exists.
        /// </summary>
        protected override bool TryParseParentValue(string[] entry, int fieldId, PACustomFieldType fieldType, out CustomFieldValue value)
        {
            value = null;
            return true;
        }

        /// <summary>
        /// Reports success with a null value for every entry, whatever the field id or type.
        /// </summary>
        protected override bool TryParseValue(string[] entry, int fieldId, PACustomFieldType fieldType, out CustomFieldValue value)
        {
            value = null;
            return true;
        }
    }
}
