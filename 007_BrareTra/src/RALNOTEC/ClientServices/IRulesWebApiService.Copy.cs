/*
 * Declares rules calls: fetching client settings for a computer name, processing a job submission
 * from a start stage through a stop stage, and recording a job's cancellation reason.
 */
using BrareTra.RALNOTEC.Models;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ClientServices
{
    public interface IRulesWebApiService : IWebApiService
    {
        Task<APIResult<ClientSettings>> GetClientSettingsAsync(string computerName);
        Task<APIResult<ProcessJobResult>> ProcessJobAsync(JobSubmission job, PAJobProcessingStage startStage, PAJobProcessingStage stopAfterStage);
        Task<APIResult> AddJobCancelEventAsync(JobSubmission job, PAJobCancellationReason cancelReason, string customCancelEvent);

    }
}
