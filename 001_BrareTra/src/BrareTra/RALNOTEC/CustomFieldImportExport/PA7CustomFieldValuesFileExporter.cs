using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using System.Linq;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    /// <summary>
    /// Adds only the export type; writing comes from the base classes.
    /// </summary>
    public class PA7CustomFieldValuesFileExporter : BaseCustomFieldFileExporter
    {
        public PA7CustomFieldValuesFileExporter()
        {

        }

        /// <summary>
        /// Takes the service so tests can supply their own.
        /// </summary>
        public PA7CustomFieldValuesFileExporter(ICustomFieldService customFieldService)
            : base(customFieldService)
        {

        }

        /// <summary>
        /// One CSV row per value in the form the CSV importers read: field type, field id, code,
        /// description, then the parent value's code for a child value.
        /// </summary>
        protected override void Write(System.IO.StreamWriter writer, CustomField field, CustomFieldValue value, CustomFieldValue parentValue = null)
        {
            var columns = new[] { ((int)field.FieldType).ToString(), field.FieldId.ToString(), value.Code, value.Description, parentValue == null ? null : parentValue.Code };
            writer.WriteLine(string.Join(",", columns.Take(parentValue == null ? 4 : 5).Select(c => "\"" + (c ?? "").Replace("\"", "\"\"") + "\"")));
        }

        public override PACustomFieldExporterType ExportType
        {
            get { return PACustomFieldExporterType.ZalnoBexFile; }
        }
    }
}
