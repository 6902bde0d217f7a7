/*
 * Sends the data file straight to the printer without unpacking it, after setting the same static
 * spooler processor and document name as the EMF path.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Printing.Common.Native;

namespace BrareTra.RALNOTEC.ReleaseProcessor {
	class RawJobRelease : IJobRelease {
		public bool Release(string printerName, string documentName, string pathToData, JobSubmission jobDetails, out uint spoolJobId) {

			Spooler.CurrentPrintProcessor = PrintProcessor.ScreenSaver;
			Spooler.OriginalDocName = documentName;

			// Unlike the zipped paths, this one does not delete pathToData.
			return EmfPrinter.PrintRaw(printerName, pathToData, jobDetails.JobDescription, out spoolJobId);
		}
	}
}
