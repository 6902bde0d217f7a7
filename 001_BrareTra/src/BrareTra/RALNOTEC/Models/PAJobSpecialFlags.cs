/*
 * Special per-job bit flags that combine; None is zero.
 */
using System;

namespace BrareTra.RALNOTEC.Models
{
    [Flags]
    public enum PAJobSpecialFlags
    {
        None = 0x00,
        AlwaysPopEarly = 0x01,
        DisableRawParse = 0x02,
        TrackSpoolSubmit = 0x04
    }
}
