using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ImportExport
{
	/// <inheritdoc />
	public class CollectResult : ValidateResult
	{
		/// <summary>
		///	List of collected files
		/// </summary>
		public List<string> CollectedFiles { get; set; }

		/// <summary>
		///	The collected files copied to the task's working folder (the list CollectedFiles holds)
		/// </summary>
		public List<string> LocalCollectedFiles => CollectedFiles ?? (CollectedFiles = new List<string>());

		/// <summary>
		///	How the collect ended
		/// </summary>
		public new CollectResultStatus Status { get; set; }

		public enum CollectResultStatus
		{
			Success,
			// the source could not be read; Errors says why
			Error,
			// files were collected and are still to be extracted and imported
			HasMoreData
		}
	}
}
