/*
 * Shrinks a report's detail section according to how many charts the report holds. It then gives
 * every visible item in that section the new height, treating items placed at a negative X as
 * hidden.
 */
using System;
using System.Linq;

using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace BrareTra.RALNOTEC.Reporting.Infrastructure
{
    /// <summary>
    /// Dynamic layout for dynamic reports.
    /// The base report layout for Analysis Dynamic Report.
    /// </summary>
    public class AnalysisReportLayoutBase : Report
    {
        /// <summary>
        /// Recalculates the detail section.
        /// </summary>
        public void RecalcDetailSection()
        {
            // The search is recursive and covers the whole report, not only the detail section.
            var numberOfCharts = Items.Find(typeof(Graph), true).Count();
            var height = GetUnitValue(DetailSection.Height, UnitType.Cm);

            // With 0 or 1 chart the height is kept; with 2 it becomes 66% and with 3 or more 56%,
            // e.g. 10 cm and 3 charts gives 5.6 cm. The height is read from the section on each
            // call, so calling again shrinks it again.
            if (numberOfCharts == 2)
            {
                height = height * (0.66);
            }
            else
            {
                if (numberOfCharts > 2)
                {
                    height = height * (0.56);
                }
            }

            DetailSection.Height = Unit.Cm(height);

            //Hide elements not valid for report type
            foreach (var item in DetailSection.Items)
            {
                // Dock doubles as a visibility marker: the loop below resizes left-docked items
                // and skips items with Dock None.
                item.Dock = DockingStyle.Left;
                if (item.Location.X.Value < 0)
                {
                    item.Dock = DockingStyle.None;
                }
            }

            //Resize all together
            foreach (var item in DetailSection.Items)
            {
                if (item.Dock != DockingStyle.None) //Skip hidden
                {
                    item.Height = Unit.Cm(height);
                }
            }
        }

        /// <summary>
        /// Gets the value of a unit expressed in the given unit type.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="unitType">The unit type.</param>
        /// <returns></returns>
        private double GetUnitValue(Unit unit, UnitType unitType)
        {
            return unit.To(unitType).Value;
        }
    }
}
