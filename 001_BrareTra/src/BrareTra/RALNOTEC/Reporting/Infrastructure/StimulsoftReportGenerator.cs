/*
 * Defines a Telerik report subclass with helpers for page settings and unit conversion.
 */
using Telerik.Reporting.Drawing;

using TRdl = Telerik.Reporting;

namespace BrareTra.RALNOTEC.Reporting.Infrastructure
{
    public class StimulsoftReportGenerator : TRdl.Report
    {

        /// <summary>
        /// Recalcs the detail section of the report. Since detail section's
        /// size relies on data source, this will be useful if the datasources
        /// is of significant number.
        /// </summary>
        public void RecalcDetailSection()
        {
            // Only page settings change: continuous paper is turned on and all four margins are
            // set to zero inches, and no section size is recalculated.
            this.PageSettings.ContinuousPaper = true;

            this.PageSettings.Margins.Bottom = Unit.Inch(0);
            this.PageSettings.Margins.Left = Unit.Inch(0);
            this.PageSettings.Margins.Right = Unit.Inch(0);
            this.PageSettings.Margins.Top = Unit.Inch(0);
        }

        /// <summary>
        /// Converts a Unit to the given unit type and returns only its numeric value.
        /// </summary>
        private double ConvertUnit(Unit value, UnitType unitType)
        {
            return value.To(unitType).Value;
        }

    }
}
