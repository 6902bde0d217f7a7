/*
 * Exports custom field values as bracketed text lines, one per value, each preceded by a parent
 * line when a parent value is given.
 */
using System.IO;

using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    /// <summary>
    /// Export Custom Field Values in RALNOTEC-specific format.
    /// </summary>
    public class PA7CustomFieldValuesFileExporter : BaseCustomFieldFileExporter
    {
        #region Properties

        /// <summary>
        /// Marks this exporter as the values exporter type.
        /// </summary>
        public override PACustomFieldExporterType ExportType
        {

            get { return PACustomFieldExporterType.Values; }
        }

        #endregion

        public PA7CustomFieldValuesFileExporter()
            : base()
        {

        }

        public PA7CustomFieldValuesFileExporter(ICustomFieldService customFieldService)
            : base(customFieldService)
        {

        }

        /// <summary>
        /// DateValue is tried first, then NumberValue, then the text Value, so a value with
        /// NumberValue 5 and Id 12 writes "[Value = 5 Id = 12 Deleted = … Created Date = …]".
        /// </summary>
        protected override void Write(StreamWriter writer, CustomField field, CustomFieldValue value, CustomFieldValue parentValue = null)
        {
            if (parentValue != null)
            {
                writer.WriteLine("[Parent Value = {0}]", parentValue.DisplayValue);
            }
            if (value.DateValue.HasValue)
            {
                writer.WriteLine("[Value = {0} Id = {1} Deleted = {2} Created Date = {3}]", value.DateValue, value.Id, value.IsDeleted, value.CreatedDate);

            }
            else if (value.NumberValue.HasValue)
            {
                writer.WriteLine("[Value = {0} Id = {1} Deleted = {2} Created Date = {3}]", value.NumberValue , value.Id, value.IsDeleted, value.CreatedDate);
            }
            else
            {
                writer.WriteLine("[Value = {0} Id = {1} Deleted = {2} Created Date = {3}]", value.Value, value.Id, value.IsDeleted, value.CreatedDate);
            }
        }
    }
}
