/*
 * Bit flags for app behaviour; only TrackSubmit is defined.
 */
using System;

namespace BrareTra.RALNOTEC.Models
{
    [Flags]
    public enum PAAppBehaviorFlags
    {
        None = 0x00,
        TrackSubmit = 0x01
    }
}
