namespace BrareTra.RALNOTEC.Models
{
    public enum PACardReaderFormat
    {
        // The names the card parser reads the formats by: the unknown format is All's, track 2
        // ISO2's, the custom one Custom's; a serial reader and a parity-checked one come after.
        Unknown = All,
        MagStripeTrack2 = SwipeISO2,
        MagStripeCustom = Custom,
        Serial = Custom + 1,
        ParityCheck = Custom + 2,
        All = 0,
        SwipeISO1,
        SwipeISO2,
        SwipeAll1,
        SwipeAll2,
        Custom
    }
}
