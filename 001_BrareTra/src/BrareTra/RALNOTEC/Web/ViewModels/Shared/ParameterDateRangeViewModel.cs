/*
 * View model for a date-range parameter: a range type plus start and end dates. Through
 * RequiredIf, the two dates are required only when RangeType is Custom.
 */
using BrareTra.RALNOTEC.Models;
using System;
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.WebResources.Report;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public class ParameterDateRangeViewModel : BaseReportParameterViewModel
    {
        [RequiredIf("RangeType", PADateRangeType.Custom, false, ErrorMessageResourceType = typeof(Parameters), ErrorMessageResourceName = "DateRangeStartMissingError")]
        public DateTime CustomRangeEnd
        {
            get;
            set;
        }

        [RequiredIf("RangeType", PADateRangeType.Custom, false, ErrorMessageResourceType = typeof(Parameters), ErrorMessageResourceName = "DateRangeEndMissingError")]
        public DateTime CustomRangeStart
        {
            get;
            set;
        }

        public override ReportParameterKind ParameterType
        {
            get
            {
                return ReportParameterKind.DateRange;
            }
        }

        /// <summary>
        /// Both RequiredIf attributes name this property by string, so its name must stay in step
        /// with them.
        /// </summary>
        public PADateRangeType RangeType
        {
            get;
            set;
        }
    }
}
