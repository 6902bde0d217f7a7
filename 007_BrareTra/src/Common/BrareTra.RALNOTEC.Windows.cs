using System;
using System.Runtime.InteropServices;

namespace BrareTra.Common
{
	/// <summary>
	/// Contains information about a printer in the current environment. 
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct PA7_WINDOWS_PRINTER
	{
        /// <summary>
        /// The name of the printer as assigned by the operating system.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
		public string Name;

        /// <summary>
        /// IP address of the printer's host machine.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string Host;

        /// <summary>
        /// The TCP/IP or USB port for sending print jobs to the printer.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string Port;

        /// <summary>
        /// The manually entered physical location of the printer.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string Location;

        /// <summary>
        /// The printer driver model name for the printer.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string Model;

        /// <summary>
        /// The network share name if the printer is shared.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string ShareName;

        /// <summary>
        /// The name of the printer driver.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string Driver;

        /// <summary>
        /// The version of the printer driver.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string DriverVersion;

        /// <summary>
        /// The UNC path of the printer if shared.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
		public string LocalName;

		/// <summary>
		/// A fixed Unicode buffer of 1024 characters including the terminator, so at most 1023
		/// characters arrive and longer values are cut off.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
		public string LocalKey;

        /// <summary>
        /// The UNC path of the printer if shared.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string UNC;
        
		// Printer only
        /// <summary>
        /// Indicates that this is a remote printer connection (1 or 0).
        /// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public bool IsRemoteConnection;

        /// <summary>
        /// The print status of the printer when being read by the PA.
        /// </summary>
		public UInt32 Status;

        /// <summary>
        /// The number of jobs pending in the OS spooler.
        /// </summary>
		public Int32 NumJobs;

        /// <summary>
        /// Indicates that the printer is an IP printer (1 or 0)
        /// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public bool IsIPPrinter;
        
		// IP Printers Only
        /// <summary>
        /// Indicates whether the printer uses the TCPMON print port monitor (1 or 0).
        /// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public bool IPIsLPR;

        /// <summary>
        /// The IP address of the printer.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string IPAddress;

        /// <summary>
        /// The MAC address of the printer.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string IPMACAddress;

        /// <summary>
        ///  The LPR queue name if the printer uses LPR queues.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string IPPortQueue;

        /// <summary>
        /// Indicates whether the print supports printing in color (1 or 0).
        /// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public bool ColorCapable;

        /// <summary>
        /// Indicates that the printer supports duplex printing (1 or 0).
        /// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public bool DuplexCapable;
	}

    /// <summary>
    /// Represents basic information about the printer.
    /// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct PA7_WINDOWS_PRINTER_BASIC
	{
        /// <summary>
        /// The printer name.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
		public string Name;

        /// <summary>
        /// The IP address of the host machine.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string Host;

        /// <summary>
        /// Indicates that this is a remote printer connection (1 or 0).
        /// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public bool IsRemoteConnection;
	}

    /// <summary>
    /// Has the same field order and sizes as PA7_WINDOWS_PRINTER_BASIC, so both can marshal the
    /// same native data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct PrinterBasicInfo
	{
		/// <summary>
		/// A buffer of 512 UTF-16 characters, which takes 1024 bytes in the native struct.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
		public string Name;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string Host;
		/// <summary>
		/// Marshalled as one byte, not the four-byte Win32 BOOL, so the native side must use a
		/// one-byte value.
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public bool IsRemoteConnection;
    }

    /// <summary>
    /// Has the same layout as PrinterBasicInfo and PA7_WINDOWS_PRINTER_BASIC; change all three
    /// together.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct PrinterBasicDetails
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
		public string Name;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string Host;
		/// <summary>
		/// Marshalled as one byte, as in the other basic printer structs.
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public bool IsRemoteConnection;
    }
}
