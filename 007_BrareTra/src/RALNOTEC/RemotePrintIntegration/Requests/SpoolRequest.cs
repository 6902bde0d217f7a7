/*
 * Talks to the remote spool endpoint with a caller-supplied token, to list spool jobs, download
 * one job's payload to a local path and delete a job by its blob name. Each URL starts with
 * Config.ApiURL followed by ApiSpecification.REMOTE_SPOOL_URI. The HTTP calls, JSON parsing and
 * file writing are done by the base class helpers.
 */
using System.Net.Http;
using NLog;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    public class SpoolRequest : BaseRequest
    {
        static private NLog.ILogger Logger = LogManager.GetCurrentClassLogger();
        private string _organizationKey;

        public string OrganizationKey
        {
            get
            {
                return _organizationKey;
            }

            set
            {
                _organizationKey = value;
            }
        }

        public async Task<List<SpoolEntry>> GetJobsAsync(string token)
        {
            // The job list is read from the spool URI itself with no suffix, and the JSON body is
            // parsed into SpoolEntry items.
            var b = await base.GetAsync(this.Config.ApiURL + ApiSpecification.REMOTE_SPOOL_URI, token);

            return base.ProcessJsonResponse<List<SpoolEntry>>(b);
        }

        public async Task<bool> LoadJobPayloadAsync(string token, string blobName, bool isCompressed, string jobPath)
        {
            var result = false;

            // For blob "a" the request goes to the spool URI followed by "/payload/a". The result
            // is whatever SaveFileRaw reports after it is given the downloaded data, jobPath and
            // the compression flag.
            var rawResult = await base.DownloadAsync(this.Config.ApiURL + ApiSpecification.REMOTE_SPOOL_URI + "/payload/" + blobName, token);
            result = this.SaveFileRaw(rawResult, jobPath, isCompressed);

            return result;
        }

        public async Task<ApiResponse<string[]>> DeleteSpoolJobAsync(string token, string blobName, string spoolId, string popReceipt)
        {
            // The job is addressed by adding "/" and the blob name to the spool URI, and the reply
            // is parsed as an ApiResponse of strings.
            var response = await base.DeleteAsync(this.Config.ApiURL + ApiSpecification.REMOTE_SPOOL_URI + "/" + blobName, token);

            var apires = ProcessJsonResponse<ApiResponse<string[]>>(response);

            return apires;
        }
    }
}
