namespace BrareTra.RALNOTEC.ClientServices
{
	using BrareTra.RALNOTEC.Models;
	using System.Collections.Generic;

	/// <summary>
	/// The answer of a release by code (IReleaseWebApiService.ReleaseJobToQueueAsync): the jobs it
	/// released, or the message and the reason it released none.
	/// </summary>
	public class ReleaseToQueueResult : APIResult<ReleasedToQueue>
	{
		/// <summary>
		/// Why nothing was released: the release's result (Cancel: no job has the code), or the HTTP
		/// status of a call that failed.
		/// </summary>
		public string Reason { get; set; }
	}

	/// <summary>
	/// The jobs a release by code released.
	/// </summary>
	public class ReleasedToQueue
	{
		/// <summary>
		/// The released jobs
		/// </summary>
		public List<ReleaseJob> Jobs { get; set; }

		/// <summary>
		/// The ids of the released held jobs
		/// </summary>
		public List<int> JobsReleased { get; set; }

		/// <summary>
		/// Whether the release filed with the code was fulfilled whole: no job of the code was left
		/// unreleased.
		/// </summary>
		public bool FilingNotificationFulfilled { get; set; }
	}
}
