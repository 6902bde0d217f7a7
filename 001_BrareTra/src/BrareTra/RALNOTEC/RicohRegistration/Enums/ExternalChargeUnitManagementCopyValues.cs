/*
 * Byte bit values for the copy colour modes; All ORs the four bits to 0x0F.
 */
namespace BrareTra.RALNOTEC.RicohRegistration.Enums
{
    public enum ExternalChargeUnitManagementCopyValues : byte
    {
        None = 0,
        BlackAndWhite = 0x01,
        SingleColor = 0x02,
        TwoColor = 0x04,
        FullColor = 0x08,
        All = BlackAndWhite | SingleColor | TwoColor | FullColor
    }
}
