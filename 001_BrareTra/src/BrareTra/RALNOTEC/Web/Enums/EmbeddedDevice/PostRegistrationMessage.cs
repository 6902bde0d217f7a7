/*
 * Bit flags, so both failures combine as 3; None is 0.
 */
using System;

namespace BrareTra.RALNOTEC.Web.Enums.EmbeddedDevice
{
    [Flags]
    public enum PostRegistrationMessage
    {
        None = 0,

        RicohRestartFailed = 1,

        RicohFunctionPriorityFailed = 2
    }
}
