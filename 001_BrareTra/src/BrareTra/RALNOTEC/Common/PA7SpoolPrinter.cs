/*
 * Declares flag enums for PDF print options, spool job status and spool printer status, and
 * sequential Unicode structs that carry print job and printer data across interop marshalling. The
 * marshal structs hold strings as fixed inline character buffers and booleans as single bytes, so
 * their field order and sizes must stay as declared for the native side to read them. Flag values
 * combine by bitwise OR.
 */
using BrareTra.RALNOTEC.Common;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace BrareTra.RALNOTEC.Common
{
	/// <summary>
	/// Each member is one bit, so ForceMono with Duplex gives 0x11.
	/// </summary>
	[Flags]
	enum NativePDFPrintOptions
	{
		ForceMono = 0x1,
		Collate = 0x2,
		ScaleToFit = 0x4,
		MatchSizes = 0x8,
		Duplex = 0x10
	}

	/// <summary>
	/// Same bit values as NativePDFPrintOptions, so a cast from one to the other keeps every
	/// option.
	/// </summary>
	[Flags]
	enum PDFPrintOptions
	{
		ForceMono = 0x1,
		Collate = 0x2,
		ScaleToFit = 0x4,
		MatchSizes = 0x8,
		Duplex = 0x10
	}

	/// <summary>
	/// QueuePaused is 0, the value with no bit set, so a bitwise AND test can never find it;
	/// Printing with Complete gives 0x1010.
	/// </summary>
	[Flags]
	enum PA7SpoolJobStatus
	{
		QueuePaused = 0,
		Paused = 0x00000001,
		Error = 0x00000002,
		Deleting = 0x00000004,
		Spooling = 0x00000008,
		Printing = 0x00000010,
		Offline = 0x00000020,
		PaperOut = 0x00000040,
		Printed = 0x00000080,
		Deleted = 0x00000100,
		Blocked = 0x00000200,
		UserIntervention = 0x00000400,
		Restarted = 0x00000800,
		Complete = 0x00001000,
		Retained = 0x00002000,
		RenderingLocally = 0x00004000
	}

	/// <summary>
	/// Managed form of the job status, with DevMode as a byte array where the marshal struct
	/// carries a pointer and a size.
	/// </summary>
	struct RALNOTEC_PRINTJOB_STATUS
	{
		public string DocumentName;
		public string MachineName;
		public string DataType;
		public byte[] DevMode;
		public uint Status;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	struct RALNOTEC_PRINTJOB_STATUS_MARSHAL
	{
		/// <summary>
		/// ByValTStr with SizeConst 256 embeds a fixed 256-character buffer, so a longer string is
		/// cut to 255 characters plus the terminator.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string DocumentName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string MachineName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string DataType;
		/// <summary>
		/// Only the pointer value is marshalled; the DevModeSize bytes it points to are not copied
		/// by the struct.
		/// </summary>
		public IntPtr DevMode;
		public UInt32 DevModeSize;
		public UInt32 Status;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	struct RALNOTEC_WINDOWS_PRINTER
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
		public string Name;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string Host;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string Port;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string Location;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string Model;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string ShareName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string Driver;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string DriverVersion;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
		public string LocalName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
		public string LocalKey;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string UNC;
		/// <summary>
		/// U1 marshals the bool as one byte instead of the default four-byte Win32 BOOL.
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public bool IsRemoteConnection;
		public UInt32 Status;
		public Int32 NumJobs;
		[MarshalAs(UnmanagedType.U1)]
		public bool IsIPPrinter;
		[MarshalAs(UnmanagedType.U1)]
		public bool IPIsLPR;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string IPAddress;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string IPMACAddress;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string IPPortQueue;
		[MarshalAs(UnmanagedType.U1)]
		public bool ColorCapable;
		[MarshalAs(UnmanagedType.U1)]
		public bool DuplexCapable;
	}

	/// <summary>
	/// Starts with the same first fields as RALNOTEC_WINDOWS_PRINTER, for listings that need only
	/// name, host and remote state.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	struct RALNOTEC_WINDOWS_PRINTER_BASIC
	{
		/// <summary>
		/// Name and Host keep the same buffer sizes as in RALNOTEC_WINDOWS_PRINTER.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
		public string Name;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string Host;
		[MarshalAs(UnmanagedType.U1)]
		public bool IsRemoteConnection;
	}
}

namespace BrareTra.RALNOTEC.ClientServices
{
	/// <summary>
	/// None is 0; DirectPassthrough with IsMonitored gives 3.
	/// </summary>
	[Flags]
	public enum PrinterQueueFlags
	{
		None = 0x00000000,
		DirectPassthrough = 0x00000001,
		IsMonitored = 0x00000002
	}

	/// <summary>
	/// Idle is 0, meaning no bit is set; every other member is its own bit, so Paused with PaperOut
	/// gives 0x11.
	/// </summary>
	[Flags]
	public enum SpoolPrinterStatus
	{
		Idle = 0x00000000,
		Paused = 0x00000001,
		Error = 0x00000002,
		PendingDeletion = 0x00000004,
		PaperJam = 0x00000008,
		PaperOut = 0x00000010,
		ManualFeed = 0x00000020,
		PaperProblem = 0x00000040,
		Offline = 0x00000080,
		IOActive = 0x00000100,
		Busy = 0x00000200,
		Printing = 0x00000400,
		OutputBinFull = 0x00000800,
		NotAvailable = 0x00001000,
		Waiting = 0x00002000,
		Processing = 0x00004000,
		Initializing = 0x00008000,
		WarmingUp = 0x00010000,
		TonerLow = 0x00020000,
		NoToner = 0x00040000,
		PagePunt = 0x00080000,
		UserIntervention = 0x00100000,
		OutOfMemory = 0x00200000,
		DoorOpen = 0x00400000,
		Unknown = 0x00800000,
		PowerSave = 0x01000000,
		ServerOffline = 0x02000000,
		DriverUpdatedNeeded = 0x04000000,
	}
}
