using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices.Infrastructure
{
    public class SecurePayloadWriter
    {
        /// <summary>
        /// Asynchronous, so callers must await it to get the ValidateResult for storing the job's
        /// payload against the host server.
        /// </summary>
        public async Task<ValidateResult> StorePayloadAsync(HttpRequestMessage request, SecureJob job, ApiServer hostServer)
        {
            var path = PathToPayload(hostServer, job.SubmittedToQueueId, job.JobIdentifier);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var file = File.Create(path))
                await request.Content.CopyToAsync(file);
            return new ValidateResult();
        }

        /// <summary>
        /// The file in the host server's payload folder that the release service's Releaser prints
        /// the job from: PayloadPath/Queue-queueId/job_jobIdentifier.GhostScript; null when the
        /// server has no payload folder.
        /// </summary>
        public static string PathToPayload(ApiServer hostServer, int queueId, Guid jobIdentifier)
        {
            return string.IsNullOrEmpty(hostServer?.PayloadPath) ? null : Path.Combine(hostServer.PayloadPath, "Queue-" + queueId, "job_" + jobIdentifier + ".GhostScript");
        }
    }
}
