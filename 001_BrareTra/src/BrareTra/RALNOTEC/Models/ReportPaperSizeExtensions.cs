namespace BrareTra.RALNOTEC.Models
{
    public static class ReportPaperSizeExtensions
    {
        public static System.Drawing.Printing.PaperKind ToPaperKind(this ReportPaperSize paperSize)
        {
            // Each value becomes the PaperKind of its name, as the numbers differ; a value with no
            // name is Letter.
            return paperSize == ReportPaperSize.Legal ? System.Drawing.Printing.PaperKind.Legal
                : paperSize == ReportPaperSize.A3 ? System.Drawing.Printing.PaperKind.A3
                : paperSize == ReportPaperSize.A4 ? System.Drawing.Printing.PaperKind.A4
                : System.Drawing.Printing.PaperKind.Letter;
        }
    }
}
