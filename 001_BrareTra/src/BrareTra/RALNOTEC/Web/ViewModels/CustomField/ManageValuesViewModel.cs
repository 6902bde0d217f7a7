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
        public string FieldName { get; set; }
        public string ParentValueCode { get; set; }
        public string ParentFormatted { get; set; }
        public PACustomFieldType FieldType { get; set; }
        public int ChildFieldId { get; set; }
        public int ParentFieldId { get; set; }
        public string ParentFieldName { get; set; }
    }


}
