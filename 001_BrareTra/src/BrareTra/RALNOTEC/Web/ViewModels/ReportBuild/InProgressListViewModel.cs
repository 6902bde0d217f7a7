using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.ReportBuild
{
    /// <summary>
    /// One page of the report builds waiting or running.
    /// </summary>
    public class InProgressListViewModel
    {
        public List<InProgressListItemViewModel> TaskStatuses { get; set; }
        public PagingInfo PagingInfo { get; set; }
    }
}
