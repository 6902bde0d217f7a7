using System;

namespace BrareTra.RALNOTEC.ClientServices
{
#if PACONSTANTS_CLIENT_ENUM_COPIES
    /// <summary>
    /// Represents a port queue capable of monitoring for print jobs.
    /// </summary>
	[Flags]
	public enum PrinterQueueFlags
	{
        /// <summary>
        /// No properties are assigned.
        /// </summary>
		None = 0,

        /// <summary>
        /// The print queue is a direct passthrough print queue.
        /// </summary>
		DirectPassthrough = 0x1,

        /// <summary>
        /// The print queue is being actively monitored.
        /// </summary>
		IsMonitored = 0x2
	}

    /// <summary>
    /// Represents the current status of a spooled print job as defined by the operating system.
    /// </summary>
	[Flags]
	public enum SpoolPrinterStatus
	{
        /// <summary>
        /// The printer is ready to process print jobs.
        /// </summary>
		Idle = 0x000,

        /// <summary>
        /// The printer is paused.
        /// </summary>
		Paused = 0x00001,

        /// <summary>
        /// An error occurred.
        /// </summary>
		Error = 0x00002,

        /// <summary>
        /// The printer is marked for deletion.
        /// </summary>
		PendingDeletion = 0x00004,

        /// <summary>
        /// A paper jam occurred.
        /// </summary>
		PaperJam = 0x00008,

        /// <summary>
        /// The paper tray is empty.
        /// </summary>
		PaperOut = 0x00010,

        /// <summary>
        /// The print device requires manual intervention to feed paper.
        /// </summary>
		ManualFeed = 0x00020,

        /// <summary>
        /// The printer encountered a problem with the paper.
        /// </summary>
		PaperProblem = 0x00040,

        /// <summary>
        /// The printer is off-line.
        /// </summary>
		Offline = 0x00080,

        /// <summary>
        /// The printer is communicating with the device.
        /// </summary>
		IOActive = 0x00100,

        /// <summary>
        /// The printer is performing an operation other than sending a document to the printer.
        /// </summary>
		Busy = 0x00200,

        /// <summary>
        /// The printer is sending a document to the printer.
        /// </summary>
		Printing = 0x00400,

        /// <summary>
        /// The printer's output bin is full.
        /// </summary>
		OutputBinFull = 0x00800,

        /// <summary>
        /// The printer is not available for printing.
        /// </summary>
		NotAvailable = 0x01000,

        /// <summary>
        /// The printer is waiting.
        /// </summary>
		Waiting = 0x02000,

        /// <summary>
        /// The printer is currently processing a job.
        /// </summary>
		Processing = 0x04000,

        /// <summary>
        /// The printer is initializing.
        /// </summary>
		Initializing = 0x08000,

        /// <summary>
        /// The printer is warming-up.
        /// </summary>
		WarmingUp = 0x10000,

        /// <summary>
        /// The toner is low.
        /// </summary>
		TonerLow = 0x20000,

        /// <summary>
        /// The toner is empty.
        /// </summary>
		NoToner = 0x40000,

        /// <summary>
        /// The printer page-punted a job.
        /// </summary>
		PagePunt = 0x80000,

        /// <summary>
        /// The user must intervene for the printer process a job.
        /// </summary>
		UserIntervention = 0x100000,

        /// <summary>
        /// The printer is out of memory.
        /// </summary>
		OutOfMemory = 0x200000,

        /// <summary>
        /// The print cover is open.
        /// </summary>
		DoorOpen = 0x400000,

        /// <summary>
        /// The printer status is unknown.
        /// </summary>
		Unknown = 0x800000,

        /// <summary>
        /// The printer is in a power-saving mode.
        /// </summary>
		PowerSave = 0x1000000,

        /// <summary>
        /// The print server is not available.
        /// </summary>
		ServerOffline = 0x2000000,

        /// <summary>
        /// The printer driver requires updating.
        /// </summary>
		DriverUpdatedNeeded = 0x4000000
	}

    /// <summary>
    /// Represents the health of a release queue.
    /// </summary>
    public enum FenvoVoQueueHealth : int
    {
        /// <summary>
        /// The queue is healthy.
        /// </summary>
        Green = 0,

        /// <summary>
        /// There are warnings.
        /// </summary>
        Yellow = 1,

        /// <summary>
        /// The release queue has critical issues.
        /// </summary>
        Red = 2
    }

    /// <summary>
    /// Represents the outcome of checking a job against the available balances.
    /// </summary>
    public enum JobBalanceResult : int
    {
        /// <summary>
        /// The job is within the balances.
        /// </summary>
        Okay = 0,

        /// <summary>
        /// The job exceeds the user's balance.
        /// </summary>
        ExceedsUser = 1,

        /// <summary>
        /// The job exceeds the balance of a custom field value.
        /// </summary>
        ExceedsCustomValue = 2
    }
#endif
}

namespace BrareTra.Common
{
	/// <summary>
	/// QueuePaused is zero in a Flags enum, so HasFlag(QueuePaused) is always true and a bitwise
	/// test against it always gives zero; check it by comparing the whole value with zero.
	/// </summary>
	[Flags]
	internal enum PA7SpoolJobStatus
	{
		/// <summary>
		/// Zero also means that no other bit is set.
		/// </summary>
		QueuePaused = 0x00,
		Paused = 0x01,
		Error = 0x02,
		Deleting = 0x04,
		Spooling = 0x08,
		Printing = 0x10,
		Offline = 0x20,
		PaperOut = 0x40,
		Printed = 0x80,
		Deleted = 0x100,
		Blocked = 0x200,
		UserIntervention = 0x400,
		Restarted = 0x800,
		Complete = 0x1000,
		Retained = 0x2000,
		RenderingLocally = 0x4000
	}

	/// <summary>
	/// Has the same values as PA7SpoolJobStatus, so casting between the two keeps every bit; change
	/// both together.
	/// </summary>
	[Flags]
	internal enum SpoolJobState
	{
		/// <summary>
		/// Zero, so it behaves like PA7SpoolJobStatus.QueuePaused in bit tests.
		/// </summary>
		QueuePaused = 0x00,
		Paused = 0x01,
		Error = 0x02,
		Deleting = 0x04,
		Spooling = 0x08,
		Printing = 0x10,
		Offline = 0x20,
		PaperOut = 0x40,
		Printed = 0x80,
		Deleted = 0x100,
		Blocked = 0x200,
		UserIntervention = 0x400,
		Restarted = 0x800,
		Complete = 0x1000,
		Retained = 0x2000,
		RenderingLocally = 0x4000
	}

	/// <summary>
	/// A third copy of the same bit layout; keep its values in step with the other two.
	/// </summary>
	[Flags]
	internal enum SpoolJobFlags
	{
		/// <summary>
		/// Zero, so it behaves like PA7SpoolJobStatus.QueuePaused in bit tests.
		/// </summary>
		QueuePaused = 0x00,
		Paused = 0x01,
		Error = 0x02,
		Deleting = 0x04,
		Spooling = 0x08,
		Printing = 0x10,
		Offline = 0x20,
		PaperOut = 0x40,
		Printed = 0x80,
		Deleted = 0x100,
		Blocked = 0x200,
		UserIntervention = 0x400,
		Restarted = 0x800,
		Complete = 0x1000,
		Retained = 0x2000,
		RenderingLocally = 0x4000
	}

	/// <summary>
	/// Bit flags that can be combined, for example ForceMono | Duplex gives 0x11.
	/// </summary>
	[Flags]
	internal enum NativePDFPrintOptions
	{
		ForceMono = 0x1,
		Collate = 0x2,
		ScaleToFit = 0x4,
		MatchSizes = 0x8,
		Duplex = 0x10
	}

	/// <summary>
	/// Has the same values as NativePDFPrintOptions, so a cast keeps the options unchanged.
	/// </summary>
	[Flags]
	internal enum PdfPrintOptionsV2
	{
		ForceMono = 0x1,
		Collate = 0x2,
		ScaleToFit = 0x4,
		MatchSizes = 0x8,
		Duplex = 0x10
	}

	/// <summary>
	/// Has the same values as NativePDFPrintOptions and PdfPrintOptionsV2; change all three
	/// together.
	/// </summary>
	[Flags]
	internal enum PdfPrintOptionsV3
	{
		ForceMono = 0x1,
		Collate = 0x2,
		ScaleToFit = 0x4,
		MatchSizes = 0x8,
		Duplex = 0x10
	}

}
