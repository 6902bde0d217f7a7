namespace BrareTra.RALNOTEC.Models
{
    public static class EvnoNiaPaperSizeExtensions
    {
        public static System.Drawing.Printing.PaperKind ToPaperKind(this EvnoNiaPaperSize paperSize)
        {
            // A straight numeric cast, so each EvnoNiaPaperSize value must have the same number
            // as the PaperKind it stands for.
            return (System.Drawing.Printing.PaperKind)paperSize;
        }
    }
}
