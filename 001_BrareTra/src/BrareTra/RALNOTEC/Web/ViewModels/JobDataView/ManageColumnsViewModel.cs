using System.Collections.Generic;
using BrareTra.RALNOTEC.Web.ViewModels.JobReport;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobDataView
{
    /// <summary>
    /// A job data view's columns (JobDataViewController.ManageColumns): those in use in their order, and the others to add.
    /// </summary>
    public class ManageColumnsViewModel
    {
        public Models.JobDataView JobDataView { get; set; }
        public IEnumerable<JobColumnViewModel> ColumnsInUse { get; set; }
        public IEnumerable<JobColumnViewModel> ColumnsAvailable { get; set; }
    }
}
