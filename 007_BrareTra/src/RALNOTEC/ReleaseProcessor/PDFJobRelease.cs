/*
 * Releases a zipped PDF job. The first .pdf entry is copied beside the archive under the archive's
 * base name, and then the archive is deleted. The copy is printed through PDFPrinter and then
 * removed. This path never learns a spool job id, so it always reports 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Printing;
using NLog;
using BrareTra.RALNOTEC.Models;
using File = System.IO.File;

namespace BrareTra.RALNOTEC.ReleaseProcessor {
	class PDFJobRelease : IJobRelease {
		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

		public bool Release(string printerName, string documentName, string pathToData, JobSubmission jobDetails, out uint spoolJobId) {
			var zipFile = new ZipArchive(
				File.OpenRead(pathToData),
				ZipArchiveMode.Read,
				false);
			
			var jobFile = zipFile.Entries.FirstOrDefault(e => e.Name.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase));
			// With no .pdf entry, the archive file stays on disk.
			if (jobFile == null) {
				logger.Error($"could not find pdf file inside {pathToData}");
				zipFile.Dispose();
				spoolJobId = 0;
				return false;
			}
			
			// Example: data\job42.zip gives data\job42.pdf.
			var printFile = Path.Combine(Path.GetDirectoryName(pathToData), Path.GetFileNameWithoutExtension(pathToData) + ".pdf");
			
			using (var jobStream = jobFile.Open()) {
				using (var outStream = File.OpenWrite(printFile)) {
					jobStream.CopyTo(outStream);
				}
			}

			// Same cleanup list as the EMF path: files beside the archive named like its entries,
			// except .ume_loc and .rsr.
			var zipFilenames = zipFile.Entries
					.Where(e => e.Name.EndsWith(".ume_loc", StringComparison.OrdinalIgnoreCase) == false)
					.Where(e => e.Name.EndsWith(".rsr", StringComparison.OrdinalIgnoreCase) == false)
					.Select(e => Path.Combine(Path.GetDirectoryName(pathToData), e.Name))
					.Where(f => File.Exists(f))
					.ToList();

			zipFile.Dispose();

			if (File.Exists(pathToData)) {
				File.Delete(pathToData);
			}

			var result = PDFPrinter.PrintPdf(printerName, printFile);

			if (File.Exists(printFile)) {
				File.Delete(printFile);
			}

			foreach (var file in zipFilenames) {
				File.Delete(file);
			}

			spoolJobId = 0;
			return result;

		}


	}
}
