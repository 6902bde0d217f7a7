using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Common.Extensions;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobReport
{
    /// <summary>
    /// Form model for creating a custom job report. Only ReportName has a validation attribute, so
    /// a missing name is the only error this model raises. The empty constructor does not create
    /// SearchViewModel, so it stays null unless it is set or bound. JobDataViewId is 0 when nothing
    /// supplies it.
    /// </summary>
    public class CreateViewModel
    {
        /// <summary>
        /// The name of the report
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(WebResources.JobReport.Create), ErrorMessageResourceName = "NameMissingError")]
        public string ReportName { get; set; }

        /// <summary>
        /// The type of report
        /// </summary>
        public PAJobReportType ReportType { get; set; }

        /// <summary>
        /// ViewModel that is shared amongst different viewmodels, contains all the search parameters
        /// </summary>
        public JobSearchCriteriaViewModel SearchViewModel { get; set; }

        /// <summary>
        /// Creates a job report Create viewmodel
        /// </summary>
        public CreateViewModel()
        {
        }

        /// <summary>
        /// ID of the JobDataView
        /// </summary>
        public int JobDataViewId { get; set; }
    }
}
