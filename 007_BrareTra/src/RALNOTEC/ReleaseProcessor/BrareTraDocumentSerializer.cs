using System;
using System.Printing;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ReleaseProcessor
{
	/// <summary>
	/// Sends an XPS document to a print queue with the job's print ticket.
	/// </summary>
	class BrareTraDocumentSerializer
	{
		private readonly string pathToData;
		private readonly string documentName;

		public BrareTraDocumentSerializer(string pathToData, string documentName)
		{
			this.pathToData = pathToData;
			this.documentName = documentName;
		}

		public bool TrySend(PrintQueue queue, PrintTicket ticket, out uint jobId)
		{
			try
			{
				var job = queue.AddJob(documentName, pathToData, false, ticket);
				jobId = (uint)job.JobIdentifier;
				return true;
			}
			catch (Exception)
			{
				jobId = 0;
				return false;
			}
		}
	}

	static class PrintTicketExtensions
	{
		/// <summary>
		/// The job's own choices override the ticket's: its colour mode.
		/// </summary>
		public static void UpdateFromJobMetadata(this PrintTicket ticket, JobSubmission submission)
		{
			ticket.OutputColor = submission.ColorMode ? OutputColor.Color : OutputColor.Monochrome;
		}
	}
}
