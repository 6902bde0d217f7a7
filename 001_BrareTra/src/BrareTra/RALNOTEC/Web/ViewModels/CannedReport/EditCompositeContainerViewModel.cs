/*
 * Edit form for a composite container. It holds the custom range dates, the date range type, the
 * chosen company and the list it is picked from, a flag for showing the company selector, and the
 * container's sub-report items. The range dates are validated against RangeType with messages from
 * the EditCompositeContainer resources.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.WebResources.CannedReport;
using BrareTra.Web.Infrastructure;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;


namespace BrareTra.RALNOTEC.Web.ViewModels.CannedReport
{
    public class EditCompositeContainerViewModel:EditContainerViewModel
    {
        /// <summary>
        /// Shown as dates only with ConvertUTC false. EditCompositeContainerMapper handles the
        /// conversion between UTC and local time itself.
        /// </summary>
        [RequiredIf("RangeType", PADateRangeType.Custom, false, ErrorMessageResourceType = typeof(EditCompositeContainer), ErrorMessageResourceName = "DateRangeStartMissingError")]
        [DateTimeHint(Option = PADateTimeFormatOption.DateOnly, ConvertUTC = false)]
        public DateTime CustomRangeStart
        {
            get;
            set;
        }

        [RequiredIf("RangeType", PADateRangeType.Custom, false, ErrorMessageResourceType = typeof(EditCompositeContainer), ErrorMessageResourceName = "DateRangeEndMissingError")]
        [DateTimeHint(Option = PADateTimeFormatOption.DateOnly, ConvertUTC = false)]
        public DateTime CustomRangeEnd
        {
            get;
            set;
        }

        public PADateRangeType DateRangeType
        {
            get;
            set;
        }

        /// <summary>
        /// Filled from the container's Company.Id and matched against the values in Company.
        /// </summary>
        public int CompanyId
        {
            get;
            set;
        }

        public List<SelectListItem> Company
        {
            get;
            set;
        }

        public bool ShowCompanySelector
        {
            get;
            set;

        }

        public List<SubReportListItemViewModel> InstanceListItems
        {
            get;
            set;
        }
    }
}
