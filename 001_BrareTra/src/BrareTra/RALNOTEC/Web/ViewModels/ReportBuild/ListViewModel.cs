using System.Collections;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.ReportBuild
{
    /// <summary>
    /// One page of the complete (CompletedListItemViewModel) or incomplete (IncompleteListItemViewModel) builds.
    /// </summary>
    public class ListViewModel
    {
        public IEnumerable ReportBuilds { get; set; }
        public PagingInfo PagingInfo { get; set; }
    }
}
