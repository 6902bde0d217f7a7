/*
 * View model for a numeric parameter, carrying its value, limits and decimal flag; its kind is
 * Number.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public class ParameterNumberViewModel : BaseReportParameterViewModel
    {
        public double Value { get; set; }
        public double MaxValue { get; set; }
        public double MinValue { get; set; }
        public bool AllowDecimal { get; set; }

        public override ReportParameterKind ParameterType
        {
            get
            {
                return ReportParameterKind.Number;
            }
        }
    }
}
