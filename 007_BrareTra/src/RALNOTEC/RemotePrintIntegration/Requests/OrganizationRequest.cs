using BrareTra.RALNOTEC.RemotePrintIntegration.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    /// <summary>
    /// Request object for the organization endpoints; each call builds its request through the base
    /// class and sends it through WebServiceHelper.
    /// </summary>
    public class OrganizationRequest: BaseRequest
    {
        public string OrganizationId { get; set; }

        public string Serialize()
        {
            return Serializer.Serialize(this);
        }

        /// <summary>
        /// Unwraps two layers: the outer text is a serialized OrganizationRequest, and its Body
        /// holds the serialized Organization.
        /// </summary>
        public static Organization DeSerialize(string serializedRequest)
        {
            var jsonRequest = Serializer.DeSerialize<OrganizationRequest>(serializedRequest);
            return WebServiceHelper.DeSerialize<Organization>(jsonRequest.Body);
        }

        /// <summary>
        /// Adds a new organization with local printer
        /// </summary>
        /// <param name="organization">Organization</param>
        /// <returns>Returns an ApiResponse.</returns>
        public async Task<ApiResponse<string>> AddOrganizationAsync(Organization organization)
        {
            string uri = "organization/add";
            string body = WebServiceHelper.Serialize(organization);

            var request = CreateWebServiceRequest(HttpMethod.Post, uri);
            var result = await WebServiceHelper.RequestAsync<string>(request, body);

            return result;
        }

        /// <summary>
        /// Gets organization
        /// Regular user can only read their own organization. Admin user can read all
        /// organizations on a company
        /// </summary>
        /// <param name="token">Company AccessToken</param>
        /// <returns>Organization object if succeeded; Otherwise, null.</returns>
        public async Task<Organization> GetOrganizationAsync(string token)
        {
            // The token goes straight into the path, so it must already be URL-safe; a null or
            // empty token yields "organization/get/".
            string uri = string.Format("organization/get/{0}", token);

            var request = CreateWebServiceRequest(HttpMethod.Get, uri);
            var result = await WebServiceHelper.RequestAsync<Organization>(request);

            // Only the payload is returned, so callers cannot tell a failed call from a missing
            // organization; both can come back as null.
            return result.Result;
        }

        /// <summary>
        /// Gets all organizations
        /// </summary>
        /// <returns>Returns a list of organizations</returns>
        public async Task<List<Organization>> GetAllOrganizationsAsync()
        {
            string uri = "organization/all";

            var request = CreateWebServiceRequest(HttpMethod.Get, uri);
            var result = await WebServiceHelper.RequestAsync<List<Organization>>(request);

            return result.Result;
        }

        /// <summary>
        /// Updates organization name, expiration, licenses
        /// </summary>
        /// <param name="token">Company AccessToken</param>
        /// <param name="organization">Organization</param>
        /// <returns>Returns true if succeeded; otherwise, null if organization does not exist</returns>
        public async Task<bool?> UpdateOrganizationAsync(string token, Organization organization)
        {
            return await UpdateOrganizationAsync(token, organization, null);
        }

        /// <summary>
        /// Updates organization access
        /// </summary>
        /// <param name="token">Organization AccessToken</param>
        /// <param name="enable">Specifies whether to enable or disable community access.</param>
        /// <returns>Returns true if suceeded; otherwise, null</returns>
        public async Task<bool?> UpdateOrganizationAsync(string token, bool enable)
        {
            // Read-modify-write: the full current organization is fetched first so the update
            // sends every other field unchanged, with only EnablePortal altered.
            var existingOrg = await GetOrganizationAsync(token);
            // Stops before any update is sent when the organization cannot be read.
            if (existingOrg == null)
                return null;

            existingOrg.EnablePortal = enable;
            return (await UpdateOrganizationAsync(token, existingOrg));
        }

        /// <summary>
        /// Deletes an organization.
        /// </summary>
        /// <returns>Returns an ApiResponse.</returns>
        public async Task<ApiResponse<string[]>> DeleteOrganizationAsync()
        {
            // No identifier is sent; the server picks the organization to delete, and the call
            // uses GET, not DELETE.
            string uri = string.Format("organization/delete");

            var request = CreateWebServiceRequest(HttpMethod.Get, uri);
            var result = await WebServiceHelper.RequestAsync<string[]>(request);

            return result;
        }
    }
}
