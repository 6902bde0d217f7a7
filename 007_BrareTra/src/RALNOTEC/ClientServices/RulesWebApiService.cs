/*
 * Sends rules requests to the server using the inherited HTTP client and jsonSettings. Settings
 * are read per computer name, and a job is posted for processing. A cancellation is recorded by
 * stamping the reason onto the job before it is posted.
 */
using BrareTra.RALNOTEC.Models;
using System;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ClientServices
{
	public class RulesWebApiService : BaseAPIService, IRulesWebApiService
	{
		public async Task<APIResult<ClientSettings>> GetClientSettingsAsync(string computerName)
		{
			string uriPath = $"api/rules/clientsettings/{computerName}";

			return await httpClient.GetResourceAsync<ClientSettings>(uriPath, jsonSettings).ConfigureAwait(false);
		}

		public async Task<APIResult<ProcessJobResult>> ProcessJobAsync(JobSubmission job, PAJobProcessingStage startStage = PAJobProcessingStage.NotProcessed, PAJobProcessingStage stopAfterStage = PAJobProcessingStage.NotProcessed)
		{
			// Enums interpolate as their member names, so the defaults produce
			// "api/rules/processjob/NotProcessed/NotProcessed".
			string uriPath = $"api/rules/processjob/{startStage}/{stopAfterStage}";

			return await httpClient.PostResourceAsync<JobSubmission, ProcessJobResult>(job, uriPath, jsonSettings).ConfigureAwait(false);
		}

		public async Task<APIResult> AddJobCancelEventAsync(JobSubmission job, PAJobCancellationReason cancelReason, string customCancelEvent = null)
		{
			// This changes the caller's job object itself. A null customCancelEvent clears any
			// earlier custom reason before the job is posted.
			job.CancellationReason = cancelReason;
			job.CustomCancelReason = customCancelEvent;
			return await httpClient.PostResourceAsync<JobSubmission>(job, "api/Rules/JobCancel", jsonSettings).ConfigureAwait(false);
		}

	}
}
