/*
 * Holds a report template's id, name and parameter view models; Parameters holds multi-select and
 * single-value models through their shared base type.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.Dashboard
{
    public class TemplateListItemViewModel
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public List<BaseReportParameterViewModel> Parameters { get; set; }
    }
}
