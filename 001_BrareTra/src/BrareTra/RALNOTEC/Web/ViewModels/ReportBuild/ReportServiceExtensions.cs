using System.Collections.Generic;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;

namespace BrareTra.RALNOTEC.Web.ViewModels.ReportBuild
{
    /// <summary>
    /// The report builds screen's list (ReportBuildController.CompleteList).
    /// </summary>
    public static class ReportServiceExtensions
    {
        /// <summary>
        /// One page of the complete builds with their deliveries, as the complete list shows them.
        /// </summary>
        public static List<CompletedListItemViewModel> GetCompleteReportBuilds(this IReportService service, PagingInfo pagingInfo)
        {
            int count;
            return new CompletedListItemMapper().MapToModel(service.GetReportBuildsWithDeliveryStatus(pagingInfo, out count));
        }
    }
}
