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
            return null;
        }
    }
}
