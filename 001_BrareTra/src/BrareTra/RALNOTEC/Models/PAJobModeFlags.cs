/*
 * Bit flags on a job's mode; the values are powers of two, so they combine.
 */
using System;
using System.Net.NetworkInformation;

namespace BrareTra.RALNOTEC.Models
{
    [Flags]
    public enum PAJobModeFlags
    {
        None = 0x00,
        PopEarly = 0x01,
        ToFile = 0x02,
        DriverInColorMode = 0x04,
        SystemTracked = 0x08,
        SystemUntracked = 0x10
    }
}
