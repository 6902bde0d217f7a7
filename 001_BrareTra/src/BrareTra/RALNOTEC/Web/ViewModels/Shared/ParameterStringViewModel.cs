using BrareTra.RALNOTEC.Models;
using System;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    /// <summary>
    /// View model class to represent a report string parameter.
    /// Override inherited members as necessary.
    /// </summary>
    public class ParameterStringViewModel : BaseReportParameterViewModel
    {
        /// <summary>
        /// The text entered for the parameter.
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// Gets/sets whether an empty value is allowed
        /// </summary>
        public bool AllowEmpty { get; set; }

        /// <summary>
        /// Read-only data type of the parameter
        /// </summary>
        public override ReportParameterKind ParameterType { get { return ReportParameterKind.String; } }
    }
}
