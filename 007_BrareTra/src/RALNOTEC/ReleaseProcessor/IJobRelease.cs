using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ReleaseProcessor
{
	/// <summary>
	/// Prints a released job's data to a printer: one implementation per kind of job data.
	/// </summary>
	interface IJobRelease
	{
		bool Release(string printerName, string documentName, string pathToData, JobSubmission jobDetails, out uint spoolJobId);
	}
}
