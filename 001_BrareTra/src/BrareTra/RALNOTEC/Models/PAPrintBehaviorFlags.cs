/*
 * Bit flags for print behaviour; combine with bitwise OR, None when no bit is set.
 */
using System;

namespace BrareTra.RALNOTEC.Models
{
    [Flags]
    public enum PAPrintBehaviorFlags
    {
        None = 0x00,
        AlwaysPopEarly = 0x00000001,
        DisableRawParse = 0x00000002
    }
}
