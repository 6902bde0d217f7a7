using BrareTra.RALNOTEC.ClientStatusDeploy.Model;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.ClientStatusDeploy.Services
{
    /// <summary>
    /// Sequential layout with Pack = 1 and Unicode strings fixes the byte image exchanged with the
    /// client, so field order and sizes must not change.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ClientStatusCallPacket
    {
        public ClientStatusCallType Type;     // Set or Get

        /// <summary>
        /// Fixed buffer of 50 UTF-16 characters including the terminator, so longer values are
        /// truncated when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string Version;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string ServicesUrl;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string ProductId;

        /// <summary>
        /// A message for the tool's user (the deploy tool tells it of a repoint).
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string Information;
    }

    /// <summary>
    /// Marshalled as a 4-byte int; Get is 0 and Set is 1, so reordering changes the wire value.
    /// </summary>
    public enum ClientStatusCallType
    {
        Get,
        Set
    }
}
