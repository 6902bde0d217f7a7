using System;
using System.Web;

namespace BrareTra.RALNOTEC.Models
{
    public class CustomFieldValueListItem
    {
        public int FieldId { get; set; }
        public PACustomFieldType FieldType { get; set; }
        public string FieldName { get; set; }
        public int ValueId { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public int ParentValueId { get; set; }
        public string ParentCode { get; set; }
        public string ParentDescription { get; set; }
        public bool IsParent { get; set; }
        public int LinkFieldId { get; set; }
        public string LinkFieldName { get; set; }
        /// <summary>
        /// Its place (1 the first) in the list a typeahead pages through.
        /// </summary>
        public int ListItemPosition { get; set; }

        /// <summary>The value's id (ValueId), as a select list names it.</summary>
        public int Id => ValueId;
        public int CustomFieldValueID => ValueId;

        /// <summary>
        /// The value as its field shows it (code, description or both); its parent value's alike (null without one).
        /// </summary>
        public string Name => CustomFieldValue.ToString(FieldType, Code, Description);
        public string ParentName => ParentValueId == 0 ? null : CustomFieldValue.ToString(FieldType, ParentCode, ParentDescription);

        /// <summary>
        /// For a parent value, e.g. "Dept: 10 (Sales)", or "Dept: 10" when the parent description
        /// is blank; otherwise "Not Applicable".
        /// </summary>
        public string FormattedParent
        {
            get
            {
                string r;
                if (this.IsParent)
                {
                    // A missing link field name shows as "?"; a null ParentCode adds nothing.
                    r = (this.LinkFieldName ?? "?") + ": " + this.ParentCode;
                    if (!String.IsNullOrWhiteSpace(this.ParentDescription))
                        r += String.Format(" ({0})", this.ParentDescription);
                }
                else
                {
                    r = "Not Applicable";
                }
                return r;
            }
        }

        /// <summary>
        /// Gives "Name: Code (Description)", e.g. "Project: A1 (Alpha)"; the bracket part is
        /// dropped when the description is blank or whitespace.
        /// </summary>
        public string Formatted
        {
            get
            {
                return String.Format("{0}: {1}{2}", this.FieldName ?? "?", this.Code,
                    String.IsNullOrWhiteSpace(this.Description) ? "" : String.Format(" ({0})", this.Description));
            }
        }
    }
}
