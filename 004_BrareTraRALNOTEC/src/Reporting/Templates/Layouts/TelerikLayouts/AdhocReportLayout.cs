/*
 * Computes the printable body width of a Telerik report page from its paper kind, orientation and
 * left and right margins. PhysicalPageWidth gives a portrait page width in inches. BodyWidth
 * converts both margins to inches with ConvertMeasurement, subtracts them from the page width and
 * returns the result in centimetres. ConvertMeasurement converts only between inches and
 * centimetres.
 */
namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    using System;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// Summary description for AdhocReportLayout.
    /// </summary>
    public partial class AdhocReportLayout : Telerik.Reporting.Report
    {
        public AdhocReportLayout()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Portrait page width in inches: Letter gives 8.5, A4 gives 8.27, and any other paper kind
        /// falls back to 8.5.
        /// </summary>
        protected double PhysicalPageWidth
        {
            get
            {
                switch (this.PageSettings.PaperKind)
                {
                    case System.Drawing.Printing.PaperKind.Letter:
                        return 8.5;
                    case System.Drawing.Printing.PaperKind.A4:
                        return 8.27;
                    default:
                        return 8.5;
                }

            }
        }

        public double BodyWidth
        {
            get
            {
                double leftMargin = ConvertMeasurement(this.PageSettings.Margins.Left, UnitType.Inch);
                double rightMargin = ConvertMeasurement(this.PageSettings.Margins.Right, UnitType.Inch);
                double availableWidth = PhysicalPageWidth - (leftMargin + rightMargin);
                double bodyWidth = 0;
                // In landscape the page width is the paper size's height rather than
                // PhysicalPageWidth. For example, portrait Letter with 1 inch margins gives 8.5 -
                // 2 = 6.5 inches, returned as 16.51 cm.
                if (this.PageSettings.Landscape)
                {
                    bodyWidth = ConvertMeasurement(this.PageSettings.PaperSize.Height, UnitType.Inch) - (leftMargin + rightMargin);
                }
                else
                {
                    bodyWidth = availableWidth;
                }
                return ConvertMeasurement(Unit.Inch(bodyWidth), UnitType.Cm);
            }
        }

        /// <summary>
        /// Uses 2.54 cm per inch, so 1 inch gives 2.54 and 5.08 cm gives 2 inches. Any other source
        /// or target unit throws NotSupportedException.
        /// </summary>
        public double ConvertMeasurement(Unit origValue, UnitType destUnitType)
        {
            // for now can compute only Inch, CM conversions
            switch (origValue.Type)
            {
                case UnitType.Inch:
                    if (destUnitType == UnitType.Inch)
                        return origValue.Value;
                    else if (destUnitType == UnitType.Cm)
                        return 2.54 * origValue.Value;
                    else
                        throw new NotSupportedException();
                case UnitType.Cm:
                    if (destUnitType == UnitType.Inch)
                        return origValue.Value / 2.54;
                    else if (destUnitType == UnitType.Cm)
                        return origValue.Value;
                    else
                        throw new NotSupportedException();
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
