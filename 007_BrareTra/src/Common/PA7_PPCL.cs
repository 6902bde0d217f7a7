using System;
using System.Runtime.InteropServices;

namespace BrareTra.Common
{
    /// <summary>
    /// Represents the information taken from a PPCL job parsing
    /// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct PA7_PARSEJOB
	{
        /// <summary>
        /// The number of copies in the print job requested by the user.
        /// </summary>
		public ushort Copies;

        /// <summary>
        /// The number of N-Up pages defined in the job.
        /// </summary>
		public ushort NUpCount;

        /// <summary>
        /// Indicates whether the job is to be printed in color (1 or 0).
        /// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public bool ColorJob;

        /// <summary>
        /// Indicates whether the job is to be printed as duplex (1 or 0).
        /// </summary>
		[MarshalAs(UnmanagedType.U1)]
        public bool DuplexJob;

        /// <summary>
        /// The number of page size records in the PageSets array.
        /// </summary>
		public ushort NumPageSets;

        /// <summary>
        /// An array of page sizes used in the PPCL job.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 100, ArraySubType = UnmanagedType.Struct)]
		public PA7_PARSEJOB_PAGESET[] PageSets;
	}

    /// <summary>
    /// Represents a page set of consecutive pages using the same paper size.
    /// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct PA7_PARSEJOB_PAGESET
	{
        /// <summary>
        /// The name of the paper size.
        /// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string SizeName;

        /// <summary>
        /// The width of the paper size.
        /// </summary>
		public UInt32 SizeWidth;

        /// <summary>
        /// The height of the paper size.
        /// </summary>
        public UInt32 SizeHeight;

        /// <summary>
        /// The number of B&W pages in the PPCL file using this page size.
        /// </summary>
		public UInt32 BWPageCount;

        /// <summary>
        /// The number of pages in the PPCL file that are printed in color.
        /// </summary>
		public UInt32 ColorPageCount;
	}
}
