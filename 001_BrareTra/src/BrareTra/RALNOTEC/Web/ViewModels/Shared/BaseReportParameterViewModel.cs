/*
 * Holds the fields every web-side report parameter shares. The model binder attribute sends
 * binding of this abstract type through ReportParameterModelBinder.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    [ModelBinder(typeof(ReportParameterModelBinder))]
    public abstract class BaseReportParameterViewModel
    {
        public string DisplayName { get; set; }
        public string Key { get; set; }
        public bool IsOverridden { get; set; }
        public string Name { get; set; }
        public bool IsLocalized { get; set; }
        public bool ShowEditor { get; set; }
        /// <summary>
        /// Each concrete view model reports its own kind here.
        /// </summary>
        public abstract ReportParameterKind ParameterType { get; }
    }
}
