/*
 * Carries the job report items, each a JobReportIndexItemViewModel, for the index view.
 */
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobReport
{
    public class IndexViewModel
    {
        public List<JobReportIndexItemViewModel> JobReports { get; set; } 
    }
}
