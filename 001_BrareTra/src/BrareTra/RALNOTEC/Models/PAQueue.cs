using System;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Flags; a value of zero means no advanced option is set.
    /// </summary>
    [Flags]
    public enum PAQueueAdvancedFlags
    {
        ShowInReleaseList = 0x01,
        RequireCustomFieldEntry = 0x02,
        SecureHoldAsk = 0x04
    }

    public enum PAQueueAnonymousOption
    {
        Disallow = 0,
        ReleaseCode,
        Allow
    }

    /// <summary>
    /// Values start at 1, so zero matches no group type.
    /// </summary>
    public enum PAQueueGroupType
    {
        //Standard print server
        Compatibility = 0x01,
        /// <summary>
        /// Plain values, not combinable flags.
        /// </summary>
        LoadBalance = 0x02
    }

    public enum PAQueueMatchOption
    {
        DirectOnly = 0,
        Standard,
        IncludeMerges
    }

    public enum PAQueueReleaseHardwareType
    {
        None = 0,
        NetworkCardReader,
        EmbeddedSoftware
    }

    public enum PAQueueType
    {
        //passthrough.. the default spooling type
        Passthrough = 0,
        //hold, until printed via remote print screen or released at the copier (i.e. release station)
        SecureHold,
        //a queue with load balanced members
        LoadBalance,
        //rule-based route to printer(s)
        Route
    }
}
