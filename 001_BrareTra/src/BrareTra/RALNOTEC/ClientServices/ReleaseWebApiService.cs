using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
	/// <summary>
	/// WEB API Service implementation for Release station related functions
	/// </summary>
	public class ReleaseWebApiService : BaseReleaseJobAPIService, IReleaseWebApiService
	{
		private readonly int _queueId;
		private readonly bool _handleExceptions;

		public ReleaseWebApiService(string uri)
			: base(uri)
		{
		}

		/// <summary>
		/// The release client of a queue's server, made for that queue (QueueHealth).
		/// </summary>
		public ReleaseWebApiService(string uri, int queueId, bool handleExceptions)
			: base(uri)
		{
			_queueId = queueId;
			_handleExceptions = handleExceptions;
		}

		/// <summary>
		/// The queue with its health; a failed call throws unless the service handles its exceptions.
		/// </summary>
		public async Task<APIResult<ReleaseQueue>> QueueHealth()
		{
			APIResult<ReleaseQueue> proxyRes = API_SERVICE_URL == null
				? new APIResult<ReleaseQueue>(System.Net.HttpStatusCode.NotFound, "Queue " + _queueId + " has no server to ask.")
				: await GetReleaseQueueAsync(_queueId);
			if (!proxyRes.Success && !_handleExceptions)
				throw new InvalidOperationException(proxyRes.Message, LastException);
			return proxyRes;
		}

		/// <summary>
		/// Releases the held jobs of the code to the queue (ReleaseJobForCodeAsync: printapi/securejobs/releasecode/{queueId}?code=).
		/// A release that released no job (no job has the code, or its job can't be released now) fails.
		/// </summary>
		public async Task<ReleaseToQueueResult> ReleaseJobToQueueAsync(int queueId, string releaseCode)
		{
			return ToQueueResult(await ReleaseJobForCodeAsync(queueId, releaseCode), "No job was released for the code.");
		}

		/// <summary>
		/// Releases the held job to the queue (ReleaseJobForUserAsync: printapi/securejobs/release/{jobId}/{queueId}).
		/// </summary>
		public async Task<ReleaseToQueueResult> ReleaseJobToQueueAsync(int queueId, int jobId)
		{
			return ToQueueResult(await ReleaseJobForUserAsync(jobId, queueId), "Job " + jobId + " was not released.");
		}

		/// <summary>
		/// Releases all the user's held jobs to the queue (ReleaseAllJobsForUserAsync: printapi/securejobs/releaseall/{queueId}).
		/// </summary>
		public async Task<ReleaseToQueueResult> ReleaseJobsToQueueAsync(int queueId)
		{
			return ToQueueResult(await ReleaseAllJobsForUserAsync(queueId), "No job was released.");
		}

		/// <summary>
		/// Cancels the held job: deleted for the user (DeleteJobAsync: printapi/securejobs/delete/{jobId}).
		/// </summary>
		public async Task<APIResult> ReleaseJobToJobCancelledAsync(int queueId, int jobId)
		{
			APIResult proxyRes = await DeleteJobAsync(jobId);
			if (!proxyRes.Success)
				proxyRes.Message = "There was an error cancelling job [ID=" + jobId + "] of release queue [ID=" + queueId + "]. Target: " + API_SERVICE_URL + ". " + proxyRes.Message;
			return proxyRes;
		}

		/// <summary>
		/// The jobs a release released; a call that failed, or a release that released none (no job, or
		/// none that can be released now), fails with the message and the reason.
		/// </summary>
		private ReleaseToQueueResult ToQueueResult(APIResult<ReleaseJobResult> released, string notReleased)
		{
			var result = new ReleaseToQueueResult { HttpStatus = LastStatus };
			if (!released.Success || released.Data == null)
			{
				result.ErrorMessage = "The release could not be sent to the queue's server. Target: " + API_SERVICE_URL + ". " + released.Message;
				result.Reason = LastStatus.ToString();
			}
			else if (released.Data.Result != FenvoVoJobResult.Success)
			{
				result.ErrorMessage = notReleased;
				result.Reason = released.Data.Result.ToString();
			}
			else
			{
				var jobs = released.Data.ReleaseJob == null ? new List<ReleaseJob>() : new List<ReleaseJob> { released.Data.ReleaseJob };
				result.Data = new ReleasedToQueue { Jobs = jobs, JobsReleased = jobs.Select(j => j.SecureJobId).ToList(), FilingNotificationFulfilled = released.Data.NotReleasedCount == 0 };
			}
			return result;
		}

		/// <summary>
		/// Gets job payload asynchronously
		/// </summary>
		/// <param name="jobIdentifier">The unique identifier of the job which payload has been requested</param>
		/// <param name="destination">Destination stream where to write retrieved data into. At the time of returning actual data, this parameter will be null so you must rely on onTransferProgressChanged callback to properly receive the stream</param>
		/// <returns>APIResult with success flag and detailed error info</returns>
		public async Task<APIResult> GetPayloadForJobAsync(string jobIdentifier, Stream destination)
		{
			APIResult proxyRes = new APIResult();
			// The identifier is URL-encoded so characters such as '/' or '?' stay inside one path
			// segment instead of changing the route.
			Uri fullUri = new Uri(API_SERVICE_URL + "securejobs/payload/" + HttpUtility.UrlEncode(jobIdentifier));

			string release_session = GetReleaseSession();
			// Without a release session the request is never sent; an empty session fails early
			// with an unauthorized status.
			if (string.IsNullOrEmpty(release_session))
			{
				proxyRes.HttpStatus = System.Net.HttpStatusCode.Unauthorized;
				proxyRes.ErrorMessage = "There is no active release session available";
				return proxyRes;
			}

			// GetReleaseSession is called again here rather than reusing release_session, so the
			// value sent is whatever it returns at this moment.
			proxyRes = await DownloadStreamFromUrlAsync(fullUri, GetReleaseSession(), destination);
			// The target address is prefixed only when the download failed, so a successful result
			// keeps its own message.
			if (!proxyRes.Success)
				proxyRes.Message = "There was an error downloading job payload. Target: " + fullUri.AbsoluteUri + ". " + proxyRes.Message;

			return proxyRes;
		}

		/// <summary>
		/// Gets release queue with given identifier
		/// </summary>
		/// <param name="queueId">Unique identifier of the release queue</param>
		/// <returns>APIResult with success flag and detailed error info</returns>
		public async Task<APIResult<ReleaseQueue>> GetReleaseQueueAsync(int queueId)
		{
			Uri fullUri = new Uri(API_SERVICE_URL + "queues/release/" + queueId);
			APIResult<ReleaseQueue> proxyRes = await GetFromUrlAsync<ReleaseQueue>(fullUri, GetReleaseSession());
			// The prefix is added whether or not the call succeeded, so Message is never
			// empty even on success; check Success rather than the message.
			proxyRes.Message = "There was an error retrieving release queue [ID=" + queueId + "]. Target: " + fullUri.AbsoluteUri + ". " + proxyRes.Message;

			return proxyRes;
		}

		/// <summary>
		/// Gets release queues available for the current release session (user)
		/// </summary>
		/// <returns>APIResult with return value being a List of ReleaseQueue instances and error messages if failed</returns>
		public async Task<APIResult<List<ReleaseQueue>>> GetReleaseQueuesForUserAsync()
		{
			Uri fullUri = new Uri(API_SERVICE_URL + "queues/release");
			APIResult<List<ReleaseQueue>> proxyRes = await GetFromUrlAsync<List<ReleaseQueue>>(fullUri, GetReleaseSession());
			// As with a single queue, the prefix is always written, even when the list came back
			// fine.
			proxyRes.Message = "There was an error retrieving list of release queues. Target: " + fullUri.AbsoluteUri + ". " + proxyRes.Message;

			return proxyRes;
		}

		/// <summary>
		/// Deletes all jobs available or only for that user only for given queue
		/// </summary>
		/// <param name="queueId">Queue id for which we delete jobs</param>
		/// <returns>APIResult telling where the call was successful</returns>
		public async Task<APIResult> DeleteJobsForQueueAsync(int queueId)
		{
			APIResult proxyRes = await DeleteFromUrlAsync(API_SERVICE_URL + "securejobs/delete/queue/" + queueId, GetReleaseSession());
			// The target shown is only the base address, not the full queue jobs path that was
			// called.
			proxyRes.Message = "There was an error deleting all jobs from release queue [ID=" + queueId + "]. Target: " + API_SERVICE_URL + ". " + proxyRes.Message;

			return proxyRes;
		}

	}
}
