namespace BrareTra.RALNOTEC.Models
{
    public static class ReportPaperSizeExtensions
    {
        public static System.Drawing.Printing.PaperKind ToPaperKind(this ReportPaperSize paperSize)
        {
            // A straight numeric cast, so each ReportPaperSize value must have the same number
            // as the PaperKind it stands for.
            return (System.Drawing.Printing.PaperKind)paperSize;
        }
    }
}
