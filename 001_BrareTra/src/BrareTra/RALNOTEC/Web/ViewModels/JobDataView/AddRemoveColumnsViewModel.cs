using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobDataView
{
    /// <summary>A job data view's columns and the job columns that can be added to it (the job screens' AddRemoveColumns).</summary>
    public class AddRemoveColumnsViewModel
    {
        public int DataViewId { get; set; }
        public string Name { get; set; }
        public List<JobColumn> Columns { get; set; }
        public List<JobColumn> AvailableColumns { get; set; }
        public NavigationHeaders Navigation { get; set; }
    }
}
