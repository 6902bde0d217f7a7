using System;
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Each ReportPaperSize becomes the PaperKind of its name (their numbers differ); a value with
    /// no name comes back as Letter.
    /// </summary>
    public static class ReportPaperSizeExtensions
    {
        //============================================================
        /// <summary>
        /// Translates a ReportPaperSize to a
        /// <see cref="System.Drawing.Printing.PaperKind"/>.
        /// </summary>
        //============================================================
        public static System.Drawing.Printing.PaperKind ToPaperKind(this ReportPaperSize paperSize)
        {
            return paperSize == ReportPaperSize.Legal ? System.Drawing.Printing.PaperKind.Legal
                : paperSize == ReportPaperSize.A3 ? System.Drawing.Printing.PaperKind.A3
                : paperSize == ReportPaperSize.A4 ? System.Drawing.Printing.PaperKind.A4
                : System.Drawing.Printing.PaperKind.Letter;
        }
    }

    /// <summary>
    /// This extensions class is used to translate from one enumeration
    /// type to another.
    /// </summary>
    public static class ReportTypeExtensions
    {
        //============================================================
        // METHOD: ToScheduledTaskClass
        /// <summary>
        /// Translates a <see cref="ReportType"/> value to a <see
        /// cref="PATaskClass"/> scheduled task.
        /// </summary>
        //============================================================
        public static PATaskClass ToScheduledTaskClass(this ReportType reportType)
        {
            // Scheduled task classes sit 1000 above their report type, e.g. report value 5 becomes
            // task class 1005.
            return (PATaskClass)((int)reportType + 1000);
        }

        //============================================================
        // METHOD: ToBuildTaskClass
        /// <summary>
        /// Translates a <see cref="ReportType"/> value to a <see
        /// cref="PATaskClass"/> build task.
        /// </summary>
        //============================================================
        public static PATaskClass ToBuildTaskClass(this ReportType reportType)
        {
            // Build task classes sit 2000 above their report type, e.g. report value 5 becomes
            // task class 2005.
            return (PATaskClass)((int)reportType + 2000);
        }

        //============================================================
        // METHOD: ToReportType
        /// <summary>
        /// Translates a <see cref="PATaskClass"/> scheduled or build
        /// task to a <see cref="ReportType"/> value.
        /// </summary>
        //============================================================
        public static ReportType ToReportType(this PATaskClass taskClass)
        {
            // Otherwise, we check if it's the build class...
            if (taskClass.ToString().StartsWith("Build"))
            {
                return (ReportType)((int)taskClass - 2000);
            }

            // Or we fall back to the scheduled task class.
            return (ReportType)((int)taskClass - 1000);
        }
    }
}
