/*
 * Looks up a gateway's URL by id against a base address read through WebConfigHelper, using
 * MakeRequestHttpAsync with that explicit URL rather than the token-based call.
 */
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.RemotePrintIntegration.Helpers;
using System.Net;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    public class GatewayRequest : BaseRequest
    {
        public async Task<Gateway> GetUrlAsync(string id)
        {
            var gatewayUrl = WebConfigHelper.GetGatewayUrl();
            var apiResponse = await MakeRequestHttpAsync<Gateway>(gatewayUrl, HttpType.Get, $"/{id}/url");

            // Returns null on any non-OK status or empty body, so null means either not found or
            // failed.
            if (apiResponse.StatusCode == HttpStatusCode.OK && apiResponse.ResponseObject != null)
                return apiResponse.ResponseObject;

            return null;
        }
    }
}
