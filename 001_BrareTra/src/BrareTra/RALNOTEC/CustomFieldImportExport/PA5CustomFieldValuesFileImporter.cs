using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    /// <summary>
    /// Reads files of the BrareTra5File import type on top of the shared CSV importer.
    /// </summary>
    public class PA5CustomFieldValuesFileImporter : CsvCustomFieldImporter
    {
        public override PACustomFieldImporterType ImportType { get { return PACustomFieldImporterType.BrareTra5File; } }
        private static readonly decimal pa5ValueBend = 0.0m;
        private static readonly decimal pa5ModifierBend = 0.0m;
        private static readonly decimal pa5NumberBend = 100.0m;

        public PA5CustomFieldValuesFileImporter() : base() { }
        public PA5CustomFieldValuesFileImporter(DataLayer.ICustomFieldService customFieldService) : base(customFieldService) { }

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
        /// Columns after the entry type and field id: code, description, and for a child value
        /// its parent value's code (a value of the first field, for a linked field's second). A row with no code, or whose parent doesn't exist, gives no value.
        /// </summary>
        protected override bool TryParseValue(string[] entry, int fieldId, PACustomFieldType fieldType, out CustomFieldValue value)
        {
            value = null;
            if (entry.Length < 3 || string.IsNullOrWhiteSpace(entry[2]))
                return false;
            CustomFieldValue parent = entry.Length > 4 && !string.IsNullOrWhiteSpace(entry[4]) ? _customFieldService.GetFieldValue(ParentValueFieldId, 0, entry[4].Trim()) : null;
            if (parent == null && entry.Length > 4 && !string.IsNullOrWhiteSpace(entry[4]))
                return false;
            value = new CustomFieldValue { FieldId = fieldId, ParentValueId = parent == null ? 0 : parent.ValueId, Code = entry[2].Trim(), Description = entry.Length > 3 ? entry[3].Trim() : null };
            return true;
        }
    }
}
