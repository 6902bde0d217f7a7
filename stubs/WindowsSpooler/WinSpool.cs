// Stand-in for the Windows print spooler's job API (winspool's EnumJobs and SetJob) and its spool
// folder, which don't exist here. A printer's queue is the folder <SpoolFolder app setting, default
// spool/ beside the program>/<printer name>; a job in it is its spool file <job id>.spl (the id in
// digits, e.g. 00042.spl) with an optional shadow file <job id>.shd of Name=Value lines (Document,
// UserName, MachineName, Pages, DataType). Pausing a job writes Status=1 into its shadow file;
// resuming prints it (the spool file moves to the printer's folder, as Spooler.Print does);
// cancelling deletes it.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;

namespace BrareTra.RALNOTEC.Printing.Common.Native
{
	/// <summary>
	/// winspool's JOB_STATUS_* bits the stand-in keeps.
	/// </summary>
	[Flags]
	public enum WinSpoolJobStatus : uint
	{
		None = 0,
		Paused = 0x1,
		Spooling = 0x8,
		Printed = 0x80,
	}

	public enum WinSpoolJobControl
	{
		Pause,
		Resume,
		Cancel
	}

	/// <summary>
	/// One job of a printer's queue (winspool's JOB_INFO).
	/// </summary>
	public class WinSpoolJob
	{
		public uint JobId { get; set; }
		public string PrinterName { get; set; }
		public string Document { get; set; }
		public string UserName { get; set; }
		public string MachineName { get; set; }
		public string DataType { get; set; }
		public int TotalPages { get; set; }
		public DateTime Submitted { get; set; }
		public WinSpoolJobStatus Status { get; set; }
		public string SpoolFile { get; set; }
	}

	public static class WinSpool
	{
		public static string SpoolFolder =>
			ConfigurationManager.AppSettings["SpoolFolder"] ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "spool");

		public static IList<WinSpoolJob> EnumJobs(string printerName)
		{
			var folder = Path.Combine(SpoolFolder, printerName ?? "");
			if (string.IsNullOrEmpty(printerName) || !Directory.Exists(folder))
				return new List<WinSpoolJob>();
			var jobs = new List<WinSpoolJob>();
			foreach (var file in Directory.GetFiles(folder, "*.spl"))
			{
				uint id;
				if (!uint.TryParse(Path.GetFileNameWithoutExtension(file), out id))
					continue;
				var shadow = ReadShadow(file);
				int pages;
				uint status;
				jobs.Add(new WinSpoolJob
				{
					JobId = id,
					PrinterName = printerName,
					Document = Value(shadow, "Document") ?? Path.GetFileName(file),
					UserName = Value(shadow, "UserName") ?? Environment.UserName,
					MachineName = Value(shadow, "MachineName") ?? Environment.MachineName,
					DataType = Value(shadow, "DataType") ?? "RAW",
					TotalPages = int.TryParse(Value(shadow, "Pages"), out pages) ? pages : 1,
					Submitted = File.GetLastWriteTimeUtc(file),
					Status = (WinSpoolJobStatus)(uint.TryParse(Value(shadow, "Status"), out status) ? status : 0),
					SpoolFile = file
				});
			}
			return jobs.OrderBy(j => j.JobId).ToList();
		}

		public static bool SetJob(string printerName, uint jobId, WinSpoolJobControl command)
		{
			var job = EnumJobs(printerName).FirstOrDefault(j => j.JobId == jobId);
			if (job == null)
				return false;
			var shadowFile = Path.ChangeExtension(job.SpoolFile, ".shd");
			switch (command)
			{
				case WinSpoolJobControl.Pause:
					var shadow = ReadShadow(job.SpoolFile);
					shadow["Status"] = ((uint)(job.Status | WinSpoolJobStatus.Paused)).ToString();
					File.WriteAllLines(shadowFile, shadow.Select(p => p.Key + "=" + p.Value));
					break;
				case WinSpoolJobControl.Resume:
					uint spoolJobId;
					Spooler.Print(printerName, job.SpoolFile, job.Document, out spoolJobId);
					File.Delete(job.SpoolFile);
					File.Delete(shadowFile);
					break;
				case WinSpoolJobControl.Cancel:
					File.Delete(job.SpoolFile);
					File.Delete(shadowFile);
					break;
			}
			return true;
		}

		static Dictionary<string, string> ReadShadow(string spoolFile)
		{
			var shadowFile = Path.ChangeExtension(spoolFile, ".shd");
			var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			if (File.Exists(shadowFile))
				foreach (var line in File.ReadAllLines(shadowFile))
				{
					var at = line.IndexOf('=');
					if (at > 0)
						values[line.Substring(0, at).Trim()] = line.Substring(at + 1).Trim();
				}
			return values;
		}

		static string Value(Dictionary<string, string> values, string name)
		{
			string value;
			return values.TryGetValue(name, out value) && value.Length > 0 ? value : null;
		}
	}
}
