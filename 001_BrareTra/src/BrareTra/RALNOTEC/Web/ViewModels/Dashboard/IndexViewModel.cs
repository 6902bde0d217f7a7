/*
 * Gathers a dashboard's components and stat panels, and derives how many component slots the page
 * allows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.Web.ViewModels.Dashboard
{
    public class IndexViewModel
    {
        public List<DashboardComponentViewModel> Components { get; set; }

        public List<StatPanelViewModel> StatPanelComponents { get; set; }

        /// <summary>
        /// A single report display among the components drops the limit to 1; null or no such
        /// component gives 4.
        /// </summary>
        public Int32 MaxSlots { get { return this.Components != null && this.Components.Any(c => c.DashboardComponentType == DashboardComponentType.ReportDisplay) ? 1 : 4; } }
    }
}
