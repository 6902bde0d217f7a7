using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

using Newtonsoft.Json;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    /// <summary>
    /// The Device Access Request object manages all interactions with the PrintCaddie web api 
    /// relating to send a new DeviceAccess object
    /// </summary>
    public class DeviceAccessRequest : BaseRequest
    {
        #region Members

        /// <summary>
        /// Content is private and unused by the methods below, so it does not appear in Serialize
        /// output, which only picks up public members by default.
        /// </summary>
        string _content;

        #endregion Members

        #region Properties

        /// <summary>
        /// The HTTP request content (body) to send
        /// </summary>
        string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Writes the current object out as a JSON string.
        /// </summary>
        /// <returns>The object as a JSON-formatted string.</returns>
        public string Serialize()
        {
            // This serializes the request object itself, not any HTTP body; with no public state
            // declared here the output holds only what BaseRequest exposes.
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Sends a request to get all of the device names with configured access for the active user.
        /// </summary>
        /// <param name="token">The consent token for the tenant making the request.</param>
        /// <param name="userEmail">The user email</param>
        /// <returns>A list of device names with configured access for the user. </returns>
        /// <exception cref="HttpRequestException">
        /// If the request was not successful. 
        /// The exception message describes the specific error as returned by PrintCaddie.
        /// </exception>
        public async Task<List<string>> GetDeviceNamesAsync(string token, string userEmail)
        {
            UriBuilder uriBuilder = new UriBuilder();
            uriBuilder.Path = "/api/DeviceAccesses";
            // A blank or whitespace email leaves the query empty, so the call falls back to
            // whoever the header identifies rather than failing.
            if (!string.IsNullOrWhiteSpace(userEmail))
                uriBuilder.Query = "userEmail=" + Uri.EscapeDataString(userEmail);


            DeviceAccessHeader header = new DeviceAccessHeader();
            header.Token = token;
            // Listing uses the configured default device name in the header, not a caller-supplied
            // one, since no single device is being asked about.
            header.DeviceName = BrareTra.RALNOTEC.RemotePrintIntegration.Defaults.DeviceName;

            using (var client = GetHttpClient(token, header.Serialize() ))
            {
                // Only the path and query are sent; UriBuilder defaults to a localhost host, which
                // is discarded here, so the client from GetHttpClient must supply the base
                // address.
                var response = await client.GetAsync(uriBuilder.Uri.PathAndQuery).ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    // This blocks on .Result instead of awaiting; the body is read only to put the
                    // service's error text into the exception message.
                    var responseContentString = response.Content.ReadAsStringAsync().Result;
                    throw new HttpRequestException("The requested resource could not be read due to an error: " + response.StatusCode + "\r\n" + responseContentString);
                }

                var responseString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                // An empty or "null" response body deserializes to null, so callers may get null
                // instead of an empty list.
                List<string> responseObject = JsonConvert.DeserializeObject<List<string>>(responseString);
                return responseObject;

            }
        }

        /// <summary>
        /// Sends a request to determine whether a specific user has access to a device.
        /// </summary>
        /// <param name="token">The consent token for the tenant making the request.</param>
        /// <param name="userEmail">The user email</param>
        /// <param name="deviceName">The device to check access for</param>
        /// <returns>A bool indicating whether a the user has access</returns>
        /// <exception cref="HttpRequestException">
        /// If the request was not successful. 
        /// The exception message describes the specific error as returned by PrintCaddie.
        /// </exception>
        public async Task<bool> UserHasDeviceAccessAsync(string token, string userEmail, string deviceName)
        {
            UriBuilder uriBuilder = new UriBuilder();
            uriBuilder.Path = "/api/DeviceAccesses";
            if (!string.IsNullOrWhiteSpace(userEmail))
                uriBuilder.Query = "userEmail=" + Uri.EscapeDataString(userEmail);


            DeviceAccessHeader header = new DeviceAccessHeader();
            header.Token = token;
            // Here the header carries the device being checked, unlike the listing call, which
            // uses the default device name.
            header.DeviceName = deviceName;

            using (var client = GetHttpClient(token, header.Serialize()))
            {
                //Get all assigned devices for user
                var response = await client.GetAsync(uriBuilder.Uri.PathAndQuery).ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    var responseContentString = response.Content.ReadAsStringAsync().Result;
                    throw new HttpRequestException("The requested resource could not be read due to an error: " + response.StatusCode + "\r\n" + responseContentString);
                }

                var responseString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                List<DeviceAccess> responseObject = JsonConvert.DeserializeObject<List<DeviceAccess>>(responseString);

                //If device in list - has access
                if (responseObject != null)
                {
                    foreach (DeviceAccess assignedDevice in responseObject)
                    {
                        // The match compares the DeviceEmail field against the device name,
                        // case-insensitively; for example "Printer-A" matches "printer-a". Null
                        // entries are skipped.
                        if (assignedDevice != null && string.Equals(assignedDevice.DeviceEmail, deviceName, StringComparison.OrdinalIgnoreCase))
                            return true;
                    }
                }
                
                // A null or empty list, or one without the device, means no access; only a
                // non-success status throws.
                return false;

            }
        }

        /// <summary>
        /// Adds device access entitlements for a device to a given user.
        /// </summary>
        /// <param name="token">The consent token for the tenant making the request.</param>
        /// <param name="deviceAccess">The device to add as well as the user email</param>
        /// <returns>The ApiResponse</returns>
        /// <exception cref="HttpRequestException">
        /// If the request was not successful. 
        /// The exception message describes the specific error as returned by PrintCaddie.
        /// </exception>
        public async Task<ApiResponse<bool>> AddDeviceAccessAsync(string token, DeviceAccess deviceAccess)
        {
            UriBuilder uriBuilder = new UriBuilder();
            uriBuilder.Path = "/api/DeviceAccesses";

            DeviceAccessHeader header = new DeviceAccessHeader();
            header.Token = token;
            // The header device name is taken from DeviceEmail, so a null deviceAccess throws
            // before any request is made.
            header.DeviceName = deviceAccess.DeviceEmail;

            StringContent requestContent = new StringContent(deviceAccess.Serialize(), Encoding.UTF8, "application/json");

            using (var client = GetHttpClient(token, header.Serialize()))
            {
                var response = await client.PostAsync(uriBuilder.Uri.PathAndQuery, requestContent).ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    var responseContentString = response.Content.ReadAsStringAsync().Result;
                    throw new HttpRequestException("Add device access request error: " + response.StatusCode + "\r\n" + responseContentString);
                }

                // The body is read but ignored; success is decided only by the status code.
                var responseString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                return new ApiResponse<bool>() { Success = true };
            }
        }

        /// <summary>
        /// Adds device access entitlements for a device to a given user.
        /// </summary>
        /// <param name="token">The consent token for the tenant making the request.</param>
        /// <param name="deviceName">The device to add access for</param>
        /// <param name="userEmails">The emails of the users to give access</param>
        /// <returns>The ApiResponse</returns>
        /// <exception cref="HttpRequestException">
        /// If the request was not successful. 
        /// The exception message describes the specific error as returned by PrintCaddie.
        /// </exception>
        public async Task<ApiResponse<string[]>> AddMultipleUsersDeviceAccessAsync(string token, string deviceName, List<string> userEmails = null)
        {
            UriBuilder uriBuilder = new UriBuilder();
            uriBuilder.Path = "/api/DeviceAccesses";

            DeviceAccessHeader header = new DeviceAccessHeader();
            header.Token = token;
            header.DeviceName = deviceName;

            MultipleUserDeviceItem deviceUsers = new MultipleUserDeviceItem();
            deviceUsers.DeviceEmail = deviceName;
            // A null userEmails is serialized as a null field, because it is the default argument
            // and the default settings keep nulls.
            deviceUsers.UserEmails = userEmails;

            string serial = Newtonsoft.Json.JsonConvert.SerializeObject(deviceUsers);

            StringContent requestContent = new StringContent(serial, Encoding.UTF8, "application/json");
            using (var client = GetHttpClient(token, header.Serialize()))
            {
                var response = await client.PostAsync(uriBuilder.Uri.PathAndQuery, requestContent).ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    var responseContentString = response.Content.ReadAsStringAsync().Result;
                    throw new HttpRequestException("Add multiple users device access request error: " + response.StatusCode + "\r\n" + responseContentString);
                }

                var responseString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                string[] responseObject = JsonConvert.DeserializeObject<string[]>(responseString);

                return new ApiResponse<string[]>(responseObject);
            }
        }

        /// <summary>
        /// Removes device access entitlements for a given user and device.
        /// </summary>
        /// <param name="token">The consent token for the tenant making the request.</param>
        /// <param name="deviceAccess">The device to remove as well as the user email</param>
        /// <returns>The ApiResponse</returns>
        /// <exception cref="HttpRequestException">
        /// If the request was not successful. 
        /// The exception message describes the specific error as returned by PrintCaddie.
        /// </exception>
        public async Task<ApiResponse<string[]>> DeleteDeviceAccessAsync(string token, DeviceAccess deviceAccess)
        {
            UriBuilder uriBuilder = new UriBuilder();

            uriBuilder.Path = "/api/DeviceAccesses";
            // UriBuilder adds its own leading "?", so this yields an empty query, and the URI can
            // end in "??"; only the header tells the service which device is meant.
            uriBuilder.Query = "?";

            DeviceAccessHeader header = new DeviceAccessHeader();
            header.Token = token;
            header.DeviceName = deviceAccess.DeviceEmail;

            using (var client = GetHttpClient(token, header.Serialize()))
            {
                // The deviceAccess object, including the user email, is sent as the body of a
                // hand-built DELETE message alongside the device in the header.
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Delete, uriBuilder.Uri.PathAndQuery);
                request.Content = new StringContent(deviceAccess.Serialize(), Encoding.UTF8, "application/json");
                var response = await client.SendAsync(request).ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    var responseContentString = response.Content.ReadAsStringAsync().Result;
                    throw new HttpRequestException("Delete device access request error: " + response.StatusCode + "\r\n" + responseContentString);
                }

                var responseString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                string[] responseObject = JsonConvert.DeserializeObject<string[]>(responseString);

                return new ApiResponse<string[]>(responseObject);
            }
        }


        /// <summary>
        /// Removes device access entitlements for a given device.
        /// </summary>
        /// <param name="token">The consent token for the tenant making the request.</param>
        /// <param name="deviceName">The device to remove access for</param>
        /// <param name="userEmails">The emails of the users to remove access from</param>
        /// <returns>The ApiResponse</returns>
        /// <exception cref="HttpRequestException">
        /// If the request was not successful. 
        /// The exception message describes the specific error as returned by PrintCaddie.
        /// </exception>
        public async Task<ApiResponse<string[]>> DeleteMultipleUsersDeviceAccessAsync(string token, string deviceName, List<string> userEmails)
        {
            UriBuilder uriBuilder = new UriBuilder();
            uriBuilder.Path = "/api/DeviceAccesses";
            // The query works the same way as in the single delete above; the users to remove
            // travel only in the body.
            uriBuilder.Query = "?";

            DeviceAccessHeader header = new DeviceAccessHeader();
            header.Token = token;
            header.DeviceName = deviceName;

            MultipleUserDeviceItem deviceUsers = new MultipleUserDeviceItem();
            deviceUsers.DeviceEmail = deviceName;
            deviceUsers.UserEmails = userEmails;

            StringContent requestContent = new StringContent(deviceUsers.Serialize(), Encoding.UTF8, "application/json");
            using (var client = GetHttpClient(token, header.Serialize()))
            {
                // HttpClient.DeleteAsync cannot carry a body, so a DELETE message is built by hand
                // to attach the user list.
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Delete, uriBuilder.Uri.PathAndQuery);
                request.Content = requestContent;
                var response = await client.SendAsync(request).ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    var responseContentString = response.Content.ReadAsStringAsync().Result;
                    throw new HttpRequestException("Delete multiple users device access request error: " + response.StatusCode + "\r\n" + responseContentString);
                }

                var responseString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                string[] responseObject = JsonConvert.DeserializeObject<string[]>(responseString);

                return new ApiResponse<string[]>(responseObject);

            }
        }

        /// <summary>
        /// Provides the string representation of this object
        /// </summary>
        /// <returns>The JSON serialized representation of the DeviceAccessRequest object</returns>
        public override string ToString()
        {
            // ToString gives the same JSON as Serialize, so logging this object shows its
            // serialized public state.
            return this.Serialize();
        }


        #endregion Methods

    }
}
