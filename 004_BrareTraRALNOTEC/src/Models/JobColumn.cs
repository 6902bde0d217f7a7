/*
 * Describes one job column: its key, display name, sort direction, type, custom field id, and
 * whether and how it is totaled.
 */
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.Models
{
    public class JobColumn : IModelValidate
    {
        public string ColumnKey { get; set; }
        public string DisplayName { get; set; }
        public PASortDirection SortDirection { get; set; }
        public int CustomFieldId { get; set; }
        public PAColumnType ColumnType { get; set; }
        public bool IsTotalable { get; set; }
        public PAAggregationType AggregationType { get; set; }

        /// <summary>
        /// Virtual so a derived column can add its own checks; this base version checks nothing.
        /// </summary>
        public virtual ValidateResult Validate()
        {
            var r = new ValidateResult();
            return r;
        }
    }
}
