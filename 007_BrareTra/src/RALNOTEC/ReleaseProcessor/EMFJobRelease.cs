/*
 * Releases a zipped EMF job to a printer. Any XML metadata in the archive may set the submission's
 * PDL type. The first .emf entry is then copied beside the archive as a .prn file and the archive
 * is deleted. The static spooler settings are set before the raw print call, and the temporary
 * files are removed afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using NLog;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Printing.Common.Native;
using File = System.IO.File;

namespace BrareTra.RALNOTEC.ReleaseProcessor {
	class EMFJobRelease : IJobRelease {
		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

		public bool Release(string printerName, string documentName, string pathToData, JobSubmission submission, out uint spoolJobId) {
			var zipFile = new ZipArchive(
				File.OpenRead(pathToData),
				ZipArchiveMode.Read,
				false);

			var metaFile = zipFile.Entries.FirstOrDefault(e => e.Name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase));
			// Only the first .xml entry is read, and only its first PdlType property; Enum.Parse
			// throws if the value names no PdlType member.
			if (metaFile != null == true) {
				using (var stream = metaFile.Open()) {
					var meta = Models.MetaData.Parser.ParseFromStream(stream);
					foreach (var property in meta.Properties) {
						if (property.Name == Models.MetaData.ApplicationProperties.PdlType) {
							submission.PDLType = (PdlType)Enum.Parse(typeof(PdlType), property.Value);
							break;
						}
					}
				}
			}

			var jobFile = zipFile.Entries.FirstOrDefault(e => e.Name.EndsWith(".emf", StringComparison.OrdinalIgnoreCase));
			// With no .emf entry, the archive file stays on disk and the spool id is 0.
			if (jobFile == null) {
				logger.Error($"could not find emf file inside {pathToData}");
				zipFile.Dispose();
				spoolJobId = 0;
				return false;
			}

			// Example: data\job42.zip gives data\job42.prn in the same folder.
			var printFile = Path.Combine(Path.GetDirectoryName(pathToData), Path.GetFileNameWithoutExtension(pathToData) + ".prn");

			using (var jobStream = jobFile.Open()) {
				using (var outStream = File.OpenWrite(printFile)) {
					jobStream.CopyTo(outStream);
				}
			}

			// Collects files beside the archive whose names match archive entries, leaving out
			// .ume_loc and .rsr, so they can be deleted after printing.
			var zipFilenames = zipFile.Entries
					.Where(e => e.Name.EndsWith(".ume_loc", StringComparison.OrdinalIgnoreCase) == false)
					.Where(e => e.Name.EndsWith(".rsr", StringComparison.OrdinalIgnoreCase) == false)
					.Select(e => Path.Combine(Path.GetDirectoryName(pathToData), e.Name))
					.Where(f => File.Exists(f))
					.ToList();

			// Closing the archive also closes the file stream, which lets the next step delete the
			// file.
			zipFile.Dispose();

			if (File.Exists(pathToData)) {
				File.Delete(pathToData);
			}

			//Working with PrintProcessor
			submission.IsPdl = false;
			// These spooler settings are static and shared with RawJobRelease, which sets them the
			// same way.
			Spooler.CurrentPrintProcessor = PrintProcessor.ScreenSaver;
			Spooler.OriginalDocName = documentName;

			var result = EmfPrinter.PrintRaw(printerName, printFile, submission.JobDescription, out spoolJobId);

			if (File.Exists(printFile)) {
				File.Delete(printFile);
			}

			foreach (var file in zipFilenames) {
				File.Delete(file);
			}

			return result;
		}
	}
}
