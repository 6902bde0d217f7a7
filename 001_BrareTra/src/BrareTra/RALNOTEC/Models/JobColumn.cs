using System.Web;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.Models
{
    public class JobColumn : IModelValidate
    {
        //Properties
        public string ColumnKey { get; set; }
        public string DisplayName { get; set; }
        public PASortDirection SortDirection { get; set; }
        /// <summary>
        /// Plain int, so zero is its default when unset.
        /// </summary>
        public int CustomFieldId { get; set; }
        public PAColumnType ColumnType { get; set; }
        public bool IsTotalable { get; set; }
        public PAAggregationType AggregationType { get; set; }

        /// <summary>
        /// Virtual so a derived column can add checks; this base version inspects no property and
        /// always returns a new result.
        /// </summary>
        public virtual ValidateResult Validate()
        {
            return new ValidateResult();
        }
    }
}
