/*
 * One custom field as a row in the field lists, with its type, caption and an Included flag.
 */
using System.Web;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomField
{
    public class ListItemViewModel
    {
        public int FieldId { get; set; }
        public PACustomFieldType FieldType { get; set; }
        public string Caption { get; set; }
        public bool Included { get; set; }
    }
}
