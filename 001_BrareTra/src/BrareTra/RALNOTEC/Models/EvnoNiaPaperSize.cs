namespace BrareTra.RALNOTEC.Models
{
    public enum EvnoNiaPaperSize
    {
        Letter = 0,
        Legal,
        A3,
        A4
    }
}
