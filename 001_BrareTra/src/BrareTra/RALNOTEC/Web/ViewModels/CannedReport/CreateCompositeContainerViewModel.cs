/*
 * Holds the form data for creating a composite container. It extends EditContainerViewModel with a
 * document name, a date range choice and custom range dates. The name is required, and each custom
 * date has a conditional check tied to RangeType and its Custom value, with error messages taken
 * from the CreateCompositeContainer resources. Title reads and writes DocumentName, so setting
 * either one changes both. CustomFromDate and CustomToDate keep the dates as text alongside the
 * DateTime fields.
 */
using BrareTra.RALNOTEC.WebResources.CannedReport;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;
using System;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.CannedReport
{
    public class CreateCompositeContainerViewModel : EditContainerViewModel
    {
        [Required(ErrorMessageResourceType = typeof(CreateCompositeContainer), ErrorMessageResourceName = "NameRequiredError")]
        public string DocumentName
        {
            get;
            set;
        }

        public PADateRangeType RangeType
        {
            get;
            set;
        }

        [RequiredIf("RangeType", PADateRangeType.Custom, false, ErrorMessageResourceType = typeof(CreateCompositeContainer), ErrorMessageResourceName = "DateRangeStartMissingError")]
        public DateTime CustomRangeStart
        {
            get;
            set;
        }

        [RequiredIf("RangeType", PADateRangeType.Custom, false, ErrorMessageResourceType = typeof(CreateCompositeContainer), ErrorMessageResourceName = "DateRangeEndMissingError")]
        public DateTime CustomRangeEnd
        {
            get;
            set;
        }

        // What the container map (CreateCompositeContainerMapper) reads and writes: the name
        // (DocumentName), the flags, and the custom dates as the user's date text.
        public string Title { get { return DocumentName; } set { DocumentName = value; } }
        public string CustomFromDate { get; set; }
        public string CustomToDate { get; set; }
        public bool IsActive { get; set; }
        public bool ShowInDashboard { get; set; }
        public bool AddTotalRow { get; set; }
        public BrareTra.RALNOTEC.Managers.NetworkAudit.ProjectOperationModes OperationMode { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new instance gives no items instead of null until
        /// something else is assigned.
        /// </summary>
        public System.Collections.Generic.List<System.Web.Mvc.SelectListItem> AvailableGroupingLevels { get; set; } = new System.Collections.Generic.List<System.Web.Mvc.SelectListItem>();
    }
}
