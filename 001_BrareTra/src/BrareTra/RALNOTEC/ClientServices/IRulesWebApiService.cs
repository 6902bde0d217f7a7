#region Using Statements
using BrareTra.RALNOTEC.Models;
using System.Threading.Tasks;
#endregion Using Statements

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Applies client settings and processing rules to submitted jobs.
    /// </summary>
    public interface IRulesWebApiService : IWebApiService
    {
        /// <summary>
        /// Gets the ClientSettings for a specified client using its computer name
        /// </summary>
        /// <param name="computerName">The computer name of the client</param>
        /// <returns>APIResult with the ClientSettings</returns>
        Task<APIResult<ClientSettings>> GetClientSettingsAsync(string computerName);

        /// <summary>
        /// Processes a Job and applies any process rules
        /// </summary>
        /// <param name="job">the JobSubmission object</param>
        /// <param name="startStage">the PAJobProcessingStage to begin stage; use PAJobProcessingStage.None to
        /// use the job's ProcessingStage</param>
        /// <param name="stopAfterStage">the PAJobProcessingStage where processing should cease</param>
        /// <returns>an ProcessJobResult object indicating the result of processing</returns>
        Task<APIResult<ProcessJobResult>> ProcessJobAsync(JobSubmission job, PAJobProcessingStage startStage, PAJobProcessingStage stopAfterStage);

        /// <summary>
        /// Adds a job cancel event
        /// </summary>
        /// <param name="job">the JobSubmission object</param>
        /// <param name="cancelReason">PAJobCancellationReason cancel reason</param>
        /// <param name="customCancelEvent">the custom event string if the cancel reason is custom</param>
        Task<APIResult> AddJobCancelEventAsync(JobSubmission job, PAJobCancellationReason cancelReason, string customCancelEvent);
    }
}
