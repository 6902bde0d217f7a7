using System;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobReport
{
    /// <summary>
    /// A custom job report in the list of job reports: what the list shows of it (JobReportList).
    /// </summary>
    public class JobReportIndexItemViewModel
    {
        public int JobCustomReportId { get; set; }
        public string ReportName { get; set; }
        public string ReportDescription { get; set; }
        public PAJobReportType ReportType { get; set; }
        public DateTime DateModified { get; set; }
    }
}
