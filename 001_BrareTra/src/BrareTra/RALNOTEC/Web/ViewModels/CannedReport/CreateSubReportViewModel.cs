/*
 * Holds the form data for adding a sub-report to a container: the container id, the instance
 * title, the chosen template's resource name, the list of template choices and the parameter
 * values. The title is required, and its error message comes from the CreateSubReport resources.
 */
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.RALNOTEC.WebResources.CannedReport;
using BrareTra.Web.Infrastructure;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;


namespace BrareTra.RALNOTEC.Web.ViewModels.CannedReport
{
    public class CreateSubReportViewModel
    {
        public CreateSubReportViewModel()
        {
        }

        public int ContainerId
        {
            get;
            set;
        }

        [Required(ErrorMessageResourceType = typeof(CreateSubReport), ErrorMessageResourceName = "InstanceTitleRequiredError")]
        public string Title
        {
            get;
            set;
        }

        public bool UseDefaultTitle
        {
            get;
            set;
        }

        public string SelectedReportTemplateResourceName
        {
            get;
            set;
        }

        public List<SubReportTemplateListItemViewModel> ReportTemplates
        {
            get;
            set;
        }

        /// <summary>
        /// CreateSubReportMapper adds one ReportParameter per entry. The constructor leaves this
        /// list null, as it does ReportTemplates.
        /// </summary>
        public List<BaseReportParameterViewModel> Parameters
        {
            get;
            set;
        }
    }
}
