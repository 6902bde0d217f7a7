/*
 * Wraps the organizations endpoint of a remote API in typed calls. Each method builds a URL from
 * the base address and organizations path, sends JSON written by JavaScriptSerializer through the
 * inherited HTTP helpers, and turns the reply into an Organization, a list, a bool or an
 * ApiResponse. Failures mostly come back as null rather than as exceptions. The enable overload
 * chains a fetch and an update, and deletion reads the OrganizationId property instead of a
 * parameter.
 */
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Script.Serialization;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    public class OrganizationRequest : BaseRequest
    {
        public string OrganizationId { get; set; }

        /// <summary>
        /// Serializes the request object itself, so the JSON carries OrganizationId and any public
        /// properties inherited from BaseRequest.
        /// </summary>
        public string Serialize()
        {
            return new JavaScriptSerializer().Serialize(this);
        }

        public static Organization DeSerialize(string serializedRequest)
        {
            return new JavaScriptSerializer().Deserialize<Organization>(serializedRequest);
        }

        public async Task<ApiResponse<string>> AddOrganizationAsync(Organization organization)
        {
            var data = new JavaScriptSerializer().Serialize(organization);
            var content = new StringContent(data, System.Text.Encoding.UTF8, "application/json");
            // Only Success and ErrorCode are copied from the reply, so the returned ApiResponse
            // leaves Result unset.
            var response = await this.PostAsync<bool>(API_BASE_URL + ORGANIZATIONSAPI_PATH, content);

            return new ApiResponse<string> { Success = response.Success, ErrorCode = response.ErrorCode };
        }

        public async Task<Organization> GetOrganizationAsync(string token)
        {
            var response = await this.GetAsync<string>(API_BASE_URL + ORGANIZATIONSAPI_PATH + "/" + token);

            // A null reply, a failed call or an empty body all give null, so callers cannot tell
            // these cases apart.
            if (response != null && response.Success && !string.IsNullOrEmpty(response.Result))
            {
                return new JavaScriptSerializer().Deserialize<Organization>(response.Result);
            }

            return null;
        }

        public async Task<List<Organization>> GetAllOrganizationsAsync()
        {
            List<Organization> organizations = null;
            // The server's reply is read as an array of JSON strings, and each one is decoded on
            // its own below.
            var response = await this.GetAsync<string[]>(API_BASE_URL + ORGANIZATIONSAPI_PATH + "/");

            if (response != null && response.Result != null && response.Result.Length > 0)
            {
                organizations = new List<Organization>();
                foreach (var orgData in response.Result)
                {
                    organizations.Add(new JavaScriptSerializer().Deserialize<Organization>(orgData));
                }
            }

            // Stays null, not an empty list, when the reply is null or holds no entries.
            return organizations;
        }

        public async Task<bool?> UpdateOrganizationAsync(string token, Organization organization)
        {
            var data = new JavaScriptSerializer().Serialize(organization);
            var content = new StringContent(data, System.Text.Encoding.UTF8, "application/json");
            var response = await this.PutAsync<bool>(API_BASE_URL + ORGANIZATIONSAPI_PATH + "/" + token, content);

            if (response != null && response.Success)
            {
                return response.Result;
            }

            return null;
        }

        public async Task<bool?> UpdateOrganizationAsync(string token, bool enable)
        {
            // The update takes two requests: the organization is fetched, its Enabled flag is
            // changed, and the whole object is sent back. The result is null if the fetch finds
            // nothing.
            var org = await this.GetOrganizationAsync(token);
            if (org == null)
            {
                return null;
            }

            org.Enabled = enable;

            return await this.UpdateOrganizationAsync(token, org);
        }

        public async Task<ApiResponse<string[]>> DeleteOrganizationAsync()
        {
            // OrganizationId must be set before this call, and the ApiResponse is passed back as
            // received.
            var response = await this.DeleteAsync<string[]>(API_BASE_URL + ORGANIZATIONSAPI_PATH + "/" + this.OrganizationId);
            return response;
        }
    }
}
