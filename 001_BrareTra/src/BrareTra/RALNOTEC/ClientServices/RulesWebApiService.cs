using System;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
	/// <summary>
	/// WEB API Service implementation for rule execution related functionality on client side
	/// </summary>
	public class RulesWebApiService : BaseAPIService, IRulesWebApiService
	{
		public RulesWebApiService(string uri)
			: base(uri)
		{
		}

		/// <summary>
		/// Gets all client settings for some computer with given name
		/// </summary>
		/// <param name="computerName">Computer name on which the user wants to print. Could be also empty</param>
		/// <returns>APIResult with flag telling if the call was successful and return value being instance of ClientSettings type</returns>
		public async Task<APIResult<ClientSettings>> GetClientSettingsAsync(string computerName)
		{
			// computerName is appended without escaping; when it is null or empty the request goes
			// to "settings/" and the message reports the client as "All".
			Uri url = new Uri(API_SERVICE_URL + "settings/" + computerName);
			APIResult<ClientSettings> proxyRes = await GetFromUrlAsync<ClientSettings>(url);
			// This message is written even on success, so callers must rely on the status flag.
			proxyRes.Message = "There was a problem where getting client [" + (string.IsNullOrEmpty(computerName) ? "All" : computerName) + "] settings. Target: " + API_SERVICE_URL + ". " + proxyRes.Message;

			return proxyRes;
		}

		/// <summary>
		/// Executes job processing rules
		/// </summary>
		/// <param name="job">The job submission that has to be processed by rules. Could be cloned from original one</param>
		/// <param name="startStage">Job processing stage from which to start with processing</param>
		/// <param name="stopAfterStage">Job processing stage where to stop with processing</param>
		/// <returns>ApiResult with some flag telling if the call was successful and return value being the processing result registered with executed rules</returns>
		public async Task<APIResult<ProcessJobResult>> ProcessJobAsync(JobSubmission job, PAJobProcessingStage startStage, PAJobProcessingStage stopAfterStage)
		{
			// The stages go into the query by their enum names, so renaming an enum member changes
			// what the server must bind.
			Uri url = new Uri(API_SERVICE_URL + "rules/process?startStage=" + startStage + "&stopAfterStage=" + stopAfterStage);
			APIResult<ProcessJobResult> proxyRes = await PutToUrlAsync<ProcessJobResult, JobSubmission>(url, job);
			proxyRes.Message = "There was an error trying to process upstream job. Target: " + API_SERVICE_URL + ". " + proxyRes.Message;

			return proxyRes;
		}

		/// <summary>
		/// Adds cancel job event for some given job
		/// </summary>
		/// <param name="job">Job for which to add cancel event</param>
		/// <param name="cancelReason">Enum with reason why to cancel job processing</param>
		/// <param name="customCancelEvent">Custom cancel event description</param>
		/// <returns>ApiResult with success flag and detailed error info</returns>
		public async Task<APIResult> AddJobCancelEventAsync(JobSubmission job, PAJobCancellationReason cancelReason, string customCancelEvent)
		{
			// A null custom reason is sent as an empty value, and escaping keeps spaces or '&'
			// from splitting the query string.
			Uri url = new Uri(API_SERVICE_URL + "jobs/cancelevent/" + (int)cancelReason + "?eventMesg=" + Uri.EscapeDataString(customCancelEvent ?? string.Empty));
			APIResult proxyRes = await PostToUrlAsync(url, job);
			// job is dereferenced here after the call, so a null job throws instead of returning a
			// failed result.
			proxyRes.Message = "There was an error trying to cancel [jobId=" + job.JobIdentifier + "; reason=" + cancelReason + "] upstream job. Target: " + API_SERVICE_URL + ". " + proxyRes.Message;

			return proxyRes;
		}
	}
}
