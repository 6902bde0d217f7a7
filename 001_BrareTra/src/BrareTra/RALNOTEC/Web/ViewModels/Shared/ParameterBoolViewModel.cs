/*
 * View model for a true/false report parameter, whose kind is Bool.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public class ParameterBoolViewModel : BaseReportParameterViewModel
    {
        public bool Value { get; set; }

        public override ReportParameterKind ParameterType
        {
            get
            {
                return ReportParameterKind.Bool;
            }
        }
    }
}
