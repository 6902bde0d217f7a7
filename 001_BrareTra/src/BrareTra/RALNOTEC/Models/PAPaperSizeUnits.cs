/*
 * Units for paper sizes: inches, millimetres or centimetres.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PAPaperSizeUnits
    {
        Inches = 0,
        Millimetres,
        Centimetres
    }
}
