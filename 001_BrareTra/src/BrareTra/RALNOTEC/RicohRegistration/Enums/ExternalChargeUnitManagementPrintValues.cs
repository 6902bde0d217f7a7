/*
 * Byte bit values for printing; All is BlackAndWhite | Color, 0x09.
 */
namespace BrareTra.RALNOTEC.RicohRegistration.Enums
{
    public enum ExternalChargeUnitManagementPrintValues : byte
    {
        None = 0,
        BlackAndWhite = 0x01,
        Color = 0x08,
        All = BlackAndWhite | Color
    }
}
