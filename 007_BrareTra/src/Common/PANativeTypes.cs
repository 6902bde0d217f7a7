using System;
using System.Runtime.InteropServices;

namespace BrareTra.Common
{
	/// <summary>
	/// A managed form of a job's status record, where DevMode is a byte array in place of the
	/// pointer and size pair in the marshalled struct.
	/// </summary>
	internal struct PA7_PRINTJOB_STATUS
	{
		public System.String DocumentName;
		public System.String MachineName;
		public System.String DataType;
		/// <summary>
		/// Holds the DEVMODE bytes themselves; in the marshalled form their length comes from
		/// DevModeSize.
		/// </summary>
		public Byte[] DevMode;
		public UInt32 Status;
	}

	/// <summary>
	/// Same fields as PA7_PRINTJOB_STATUS, so values can be copied across field by field.
	/// </summary>
	internal struct PrintJobStatusData
	{
		public System.String DocumentName;
		public System.String MachineName;
		public System.String DataType;
		public Byte[] DevMode;
		public UInt32 Status;
	}

	/// <summary>
	/// Same fields as PA7_PRINTJOB_STATUS.
	/// </summary>
	internal struct PrintJobStatusRecord
	{
		public System.String DocumentName;
		public System.String MachineName;
		public System.String DataType;
		public Byte[] DevMode;
		public UInt32 Status;
	}

	/// <summary>
	/// Contains information about a pending print job.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct PA7_PRINTJOB_STATUS_MARSHAL
	{
        /// <summary>
        /// The name of the spooled file.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string DocumentName;

        /// <summary>
        /// The name of the location where the print job was created.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string MachineName;

        /// <summary>
        /// The type of data to use with this job.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string DataType;

        /// <summary>
        /// The pointer to the DEVMODE structure with print settings.
        /// </summary>
		public IntPtr DevMode;

        /// <summary>
        /// The size of the DEVMODE structure in bytes.
        /// </summary>
		public UInt32 DevModeSize;

        /// <summary>
        /// The printer status flags assigned to this job.
        /// </summary>
		public UInt32 Status;
	}

	/// <summary>
	/// Contains information about a pending print job.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct PrintJobStatusNative
	{
		/// <summary>
		/// Has the same layout as PA7_PRINTJOB_STATUS_MARSHAL; field order and sizes must match the
		/// native struct, since sequential layout maps them by position.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string DocumentName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string MachineName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string DataType;

		/// <summary>
		/// A pointer to native memory; the struct does not copy the data, so it is only valid while
		/// that memory lives.
		/// </summary>
		public IntPtr DevMode;

		/// <summary>
		/// The number of bytes to read from DevMode.
		/// </summary>
		public UInt32 DevModeSize;

		public UInt32 Status;
	}

	/// <summary>
	/// Contains information about a pending print job.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct PrintJobStatusInterop
	{
		/// <summary>
		/// Has the same layout as PA7_PRINTJOB_STATUS_MARSHAL; keep the field order and sizes in
		/// step with it.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string DocumentName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string MachineName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string DataType;

		public IntPtr DevMode;

		public UInt32 DevModeSize;

		public UInt32 Status;
	}
}
