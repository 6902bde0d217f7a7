/*
 * Declares the rules-service calls: fetching client settings per computer, processing a submitted
 * job between chosen stages, and recording a job cancellation.
 */
using BrareTra.RALNOTEC.Models;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ClientServices
{
	public interface IRulesWebApiService : IWebApiService
	{
		Task<APIResult<ClientSettings>> GetClientSettingsAsync(string computerName);

		/// <summary>
		/// Both stage bounds default to NotProcessed when the caller omits them.
		/// </summary>
		Task<APIResult<ProcessJobResult>> ProcessJobAsync(JobSubmission job,
			PAJobProcessingStage startStage = PAJobProcessingStage.NotProcessed,
			PAJobProcessingStage stopAfterStage = PAJobProcessingStage.NotProcessed);

		Task<APIResult> AddJobCancelEventAsync(JobSubmission job, PAJobCancellationReason cancelReason, string customCancelEvent = null);

	}
}
