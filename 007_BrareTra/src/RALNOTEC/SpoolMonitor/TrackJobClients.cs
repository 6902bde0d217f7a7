using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DesktopClientCommunication;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// The client web API calls of the track job handler: the rules for a job the spool monitor
    /// holds, its billing codes, and the job recorded. The print server calls the API as itself
    /// (its server id), for the job's user.
    /// </summary>
    internal static class TrackJobClients
    {
        /// <summary>
        /// The job's rules from its start to its save.
        /// </summary>
        public static async Task<APIResult<ProcessJobResult>> GetClientJobResultAsync(this IRulesWebApiService rules, JobSubmission job, int spoolJobId)
        {
            await AuthorizeAsServerAsync(rules, job.UserId).ConfigureAwait(false);
            var result = await rules.ProcessJobAsync(job, PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave).ConfigureAwait(false);
            // the processed job: the job sent, with the rules' options and messages
            if (result.Data != null && result.Data.Job == null)
            {
                result.Data.Job = JsonConvert.DeserializeObject<Job>(JsonConvert.SerializeObject(job));
                result.Data.Job.Options = new PAJobOptions
                {
                    Secure = result.Data.SecureOption,
                    TrackOption = result.Data.TrackOption,
                    PriceOption = result.Data.PriceOption,
                    JobType = job.JobType,
                    Copies = job.Copies,
                    Comment = job.Comment
                };
                result.Data.Job.Messages = result.Data.Messages ?? new List<JobMessage>();
            }
            return result;
        }

        /// <summary>
        /// The job's rules, with the job taken as a print job.
        /// </summary>
        public static Task<APIResult<ProcessJobResult>> GetClientJobResultAsPrintJobAsync(this IRulesWebApiService rules, JobSubmission job, int spoolJobId)
        {
            job.JobType = PAJobType.Print;
            return rules.GetClientJobResultAsync(job, spoolJobId);
        }

        /// <summary>
        /// Whether the job's billing codes are values of the custom fields they name (answer code 5:
        /// a field no code is taken for, 6: a code missing).
        /// </summary>
        public static Task<BillingCodeValidation> ValidateBillingCodes(this IRulesWebApiService rules, DesktopJob job)
        {
            var fields = new CustomFieldService();
            var codes = new[] { Tuple.Create(job.BillingCodes_Name1, job.BillingCodes_Code1), Tuple.Create(job.BillingCodes_Name2, job.BillingCodes_Code2),
                Tuple.Create(job.BillingCodes_Name3, job.BillingCodes_Code3) }.Where(c => !string.IsNullOrWhiteSpace(c.Item1));
            foreach (var code in codes)
            {
                Models.CustomField field = fields.GetField(code.Item1);
                if (field == null)
                    return Task.FromResult(new BillingCodeValidation { Accept = PATrackOption.Cancel, AnswerCode = 5 });
                if (string.IsNullOrWhiteSpace(code.Item2))
                    return Task.FromResult(new BillingCodeValidation { Accept = PATrackOption.Cancel, AnswerCode = 6 });
                if (fields.GetFieldValue(field.FieldId, 0, code.Item2, false) == null)
                    return Task.FromResult(new BillingCodeValidation { Accept = PATrackOption.Cancel, AnswerCode = 0 });
            }
            return Task.FromResult(new BillingCodeValidation { Accept = PATrackOption.Accept });
        }

        /// <summary>
        /// The client that records jobs, on the API named by the app setting ApiUrl.
        /// </summary>
        public static IJobWebApiService JobClient(this IWebApiServiceFactory factory)
        {
            return new JobWebApiService(ConfigurationManager.AppSettings["ApiUrl"]);
        }

        internal static async Task AuthorizeAsServerAsync(IWebApiService client, int userId)
        {
            if (!string.IsNullOrEmpty(client.Token))
                return;
            ApiServer server = new ApiServerService().GetServer(Environment.MachineName);
            if (server != null)
                await client.AuthorizeServerAsync(server.ServerIdentifier, userId).ConfigureAwait(false);
        }
    }

    internal interface IJobWebApiService : IWebApiService
    {
        Task<ProcessJobResult> SubmitJobAsync(JobSubmission job);
    }

    /// <summary>
    /// Records a job (printapi/jobs/createjob) for its user.
    /// </summary>
    internal class JobWebApiService : BaseAPIService, IJobWebApiService
    {
        public JobWebApiService(string uri)
            : base(uri)
        {
        }

        public async Task<ProcessJobResult> SubmitJobAsync(JobSubmission job)
        {
            await TrackJobClients.AuthorizeAsServerAsync(this, job.UserId).ConfigureAwait(false);
            APIResult<ProcessJobResult> result = await PostToUrlAsync<ProcessJobResult, JobSubmission>(new Uri(API_SERVICE_URL + "jobs/createjob"), job).ConfigureAwait(false);
            if (!result.Success)
                return new ProcessJobResult
                {
                    Status = new ProcessJobStatus { Stage = PAJobProcessingStage.Cancelled, Code = StatusCode.Failure, Message = result.Message }
                };
            return result.Data ?? new ProcessJobResult();
        }
    }
}
