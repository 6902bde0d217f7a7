using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.WebResources.JobDataView;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
using BrareTra.RALNOTEC.Web.ViewModels.JobReport;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobDataView
{
    /// <summary>
    /// Form model for editing a saved job data view. Name is required, and the error text comes
    /// from the Edit resource under DataViewNameError. The navigation header fields come from the
    /// base class.
    /// </summary>
    public class EditViewModel : NavigationHeaderViewModel
    {
        #region Properties

        /// <summary>
        /// dataview Id
        /// </summary>
        public int JobDataViewId { get; set; }

        /// <summary>
        /// user entered friendly name of data view
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Edit), ErrorMessageResourceName = "DataViewNameError")]
        public string Name { get; set; }

        /// <summary>
        /// key value pair of the attribute that belongs to the data view, meta data associated with each column that we need 
        /// to retain.
        /// </summary>

        public List<JobColumnViewModel> JobColumns { get; set; }

        /// <summary>
        /// user id of owner of this data view
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// for last modified user of the dataview
        /// </summary>
        public string UserModified { get; set; }

        /// <summary>
        /// for last modified date of data view
        /// </summary>
        public DateTime DateModified { get; set; }

        /// <summary>
        /// The view as stored, the view as its editor offers it (with its owner and the users it is
        /// for) and the navigation header the page was opened under.
        /// </summary>
        public Models.JobDataView JobDataView { get; set; }
        public Models.JobDataView SelectableJobDataView { get; set; }
        public int NavigationId { get; set; }
        #endregion
    }
}
