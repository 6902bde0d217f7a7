// Stand-in for the Windows print spooler and the printers behind it (the native painativeprint
// and painativepdf back ends, which are not in the tree and do not run here). A job printed to a
// printer is written as a file into that printer's folder under the PrinterOutputFolder app
// setting (default: printers/ beside the program), so a release can be seen end to end.
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace BrareTra.RALNOTEC.Printing.Common.Native
{
	public enum PrintProcessor
	{
		ScreenSaver
	}

	/// <summary>
	/// Spooler options the next job is printed with.
	/// </summary>
	public static class Spooler
	{
		static int lastJobId;

		public static PrintProcessor CurrentPrintProcessor { get; set; }

		public static string OriginalDocName { get; set; }

		/// <summary>
		/// Copies the job's data into the printer's folder and gives it a spool job id.
		/// </summary>
		internal static bool Print(string printerName, string pathToData, string documentName, out uint spoolJobId)
		{
			spoolJobId = (uint)Interlocked.Increment(ref lastJobId);
			var root = ConfigurationManager.AppSettings["PrinterOutputFolder"] ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printers");
			var folder = Path.Combine(root, printerName);
			Directory.CreateDirectory(folder);
			var name = string.Join("_", (documentName ?? "document").Split(Path.GetInvalidFileNameChars()));
			File.Copy(pathToData, Path.Combine(folder, spoolJobId + "_" + name + Path.GetExtension(pathToData)), true);
			return true;
		}
	}

	public static class EmfPrinter
	{
		public static bool PrintRaw(string printerName, string pathToData, string jobDescription, out uint spoolJobId)
		{
			return Spooler.Print(printerName, pathToData, Spooler.OriginalDocName ?? jobDescription, out spoolJobId);
		}
	}
}

namespace BrareTra.RALNOTEC
{
	public static class PDFPrinter
	{
		public static bool PrintPdf(string printerName, string pathToPdf)
		{
			uint spoolJobId;
			return Printing.Common.Native.Spooler.Print(printerName, pathToPdf, Path.GetFileNameWithoutExtension(pathToPdf), out spoolJobId);
		}
	}
}
