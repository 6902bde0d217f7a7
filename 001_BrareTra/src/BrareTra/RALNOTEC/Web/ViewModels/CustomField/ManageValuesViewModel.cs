using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomField
{
    /// <summary>
    /// Adds field and parent display details to the search criteria, so one model serves both
    /// searching and showing the parent context.
    /// </summary>
    public class ManageValuesViewModel : SearchCriteriaViewModel
    {
        /// <summary>
        /// The actions of the values page's grid: its Delete button's (the chosen values' ids) and its rows' read.
        /// </summary>
        public const string IdsProcess = "IdsProcess";
        public const string CustomKeyFetch = "CustomKeyFetch";
        public const string CustomKeyList = "CustomKeyList";

        public int CustomFieldID { get { return FieldId; } }

        /// <summary>
        /// The field's caption, and the value whose second-level values are listed.
        /// </summary>
        public string CustomFieldTitle { get { return string.IsNullOrEmpty(ParentFormatted) ? FieldName : FieldName + " / " + ParentFormatted; } }

        /// <summary>
        /// The field's type (PACustomFieldType); a simple list (1) shows its values' active state.
        /// </summary>
        public int CustomFieldListType { get { return (int)FieldType; } }

        public string FieldName { get; set; }
        public string ParentValueCode { get; set; }
        public string ParentFormatted { get; set; }
        public PACustomFieldType FieldType { get; set; }
        public int ChildFieldId { get; set; }
        public int ParentFieldId { get; set; }
        public string ParentFieldName { get; set; }
    }


}
