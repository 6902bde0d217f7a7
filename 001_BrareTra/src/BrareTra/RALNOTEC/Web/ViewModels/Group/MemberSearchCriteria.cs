/*
 * Carries a member search's options: the text, an immediate-group flag and a company filter whose
 * CompanyId is nullable. Query adds nothing to SearchText, so null or empty text passes through
 * unchanged.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Group
{
    public class MemberSearchCriteria
    {
        public bool ImmediateGroupOnly { get; set; }
        public string SearchText { get; set; }
        public bool HasMultipleCompanies { get; set; }
        public int? CompanyId { get; set; }
        public string SelectedCompanyName { get; set; }

        /// <summary>
        /// The text the members' names are searched for (SearchText).
        /// </summary>
        public string Query
        {
            get { return SearchText; }
        }
    }
}
