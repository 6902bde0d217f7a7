/*
 * Search filters for custom field values, namely the field and parent value to search under, an
 * active-only switch and search text; SearchViewModel adds a list of field rows.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomField
{
    public class SearchCriteriaViewModel
    {
        public int ParentValueId { get; set; }
        public int FieldId { get; set; }
        public bool ActiveOnly { get; set; }
        public string SearchFor { get; set; }
        public bool SearchBothLinked { get; set; }
    }

    public class SearchViewModel : SearchCriteriaViewModel
    {
        public List<ListItemViewModel> Fields { get; set; }
    }
}
