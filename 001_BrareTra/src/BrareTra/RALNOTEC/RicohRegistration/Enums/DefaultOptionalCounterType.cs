/*
 * Byte-sized counter types numbered 0 to 6, then KeyCounterVendor at 8; no member has 7.
 */
namespace BrareTra.RALNOTEC.RicohRegistration.Enums
{
    public enum DefaultOptionalCounterType : byte
    {
        None,
        KeyCardRK34,
        KeyCardDown,
        PrepaidCard,
        CoinRack,
        MFKeyCard,
        CoinRackRecomended,
        KeyCounterVendor = 8
    }
}
