/*
 * Wraps the Google OAuth and Cloud Print HTTP APIs. It builds the consent URL and exchanges an
 * authorization code or refresh token for access tokens. A bearer token is then used to register,
 * list, update and unregister print queues, and to fetch, download, report on and delete jobs.
 * Every call takes an HttpClient from a static cache keyed by endpoint type, which is shared by
 * all instances and guarded by a lock. ResetConnections disposes and empties that cache so later
 * calls build fresh clients. Failures come back as null, false or a response with success false;
 * some methods catch exceptions into LastError, while the others let them reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Net;
using System.Net.Http.Headers;
using System.IO;
using System.Configuration;
using System.Timers;
using NLog;

namespace BrareTra.RALNOTEC.GoogleIntegration
{
    internal partial class GoogleApiWrapper
    {
        private string _proxy = null;
        /// <summary>
        /// Holds one HttpClient per endpoint type, reused across calls and across instances.
        /// GetHttpClient fills it lazily and ResetConnections empties it. Every access goes through
        /// _httpLocker because a Dictionary is not safe for concurrent writers.
        /// </summary>
        private static Dictionary<string, HttpClient> _httpCache = new Dictionary<string, HttpClient>();
        private static object _httpLocker = new object();
        private GoogleCredentials _current;

        internal static GoogleApiWrapper Current = null;

        public GoogleApiWrapper()
        {
        }

        /// <summary>
        /// Builds the consent URL the user opens. access_type offline asks for a refresh token
        /// alongside the access token. response_type code makes the redirect carry an authorization
        /// code, which TokenFromAuthCodeAsync then exchanges.
        /// </summary>
        public string GetAuthorizationUrl()
        {
            var authUrlBuilder = new UriBuilder(LicenseService.GOOGLE_OAUTH_URL);

            // Starts from an empty collection, so only the five parameters set below end up in the
            // query. Assigning Query replaces any query already present on GOOGLE_OAUTH_URL.
            var queryString = HttpUtility.ParseQueryString(String.Empty);
            queryString["scope"] = LicenseService.GOOGLE_CLOUDPRINT_SCOPE;
            queryString["redirect_uri"] = LicenseService.GOOGLE_OAUTH_AUTH_REDIRECT_URI;
            queryString["access_type"] = "offline";
            queryString["response_type"] = "code";
            queryString["client_id"] = LicenseService.GOOGLE_CLIENT_ID;
            authUrlBuilder.Query = queryString.ToString();

            return authUrlBuilder.ToString();
        }

        /// <summary>
        /// Set by the methods that catch exceptions, and by GetUserEmailAsync when the service
        /// reports a failure. Nothing here clears it on success, so it holds the latest recorded
        /// error rather than the outcome of the last call.
        /// </summary>
        public string LastError { get; private set; }

        /// <summary>
        /// Exchanges a stored refresh token for a new access token. Returns null when the request
        /// throws (with the message in LastError) or yields no response. Returns a
        /// GoogleTokenResponse with success false when the body fails the JSON check, and otherwise
        /// the deserialized body.
        /// </summary>
        public async Task<GoogleTokenResponse> GetAuthTokenAsync(string refreshToken)
        {
            var client = GetHttpClient(GoogleApiWrapper.EndPointType.Auth);

            try
            {
                var formData = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("refresh_token", refreshToken),
                    new KeyValuePair<string, string>("grant_type", "refresh_token"),
                    new KeyValuePair<string, string>("client_id", LicenseService.GOOGLE_CLIENT_ID),
                    new KeyValuePair<string, string>("client_secret", LicenseService.GOOGLE_CLIENT_SECRET)
                });

                // Plain concatenation, so GOOGLE_OAUTH_URL must already end with the separator
                // that comes before "token". The token endpoint shares its base with the consent
                // page built in GetAuthorizationUrl.
                var url = LicenseService.GOOGLE_OAUTH_URL + "token";

                var response = await client.PostAsync(url, formData).ConfigureAwait(false);
                if (response == null)
                {
                    return null;
                }
                else if (!HttpUtility.IsValidJsonResponse(response))
                {
                    return new GoogleTokenResponse { message = "Google request error", success = false };
                }
                else
                {
                    // The body is deserialized without checking its fields, so an error reply that
                    // is still valid JSON comes back as an object for the caller to inspect.
                    GoogleTokenResponse returnVal = JsonConvert.DeserializeObject<GoogleTokenResponse>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                    return returnVal;
                }
            }
            catch (Exception ex)
            {
                this.LastError = ex.Error();
                return null;
            }
        }


        /// <summary>
        /// Second step of the flow started by GetAuthorizationUrl: trades the one-time
        /// authorization code for tokens. OAuth requires redirect_uri to match the one sent in the
        /// consent URL, which is why both read the same constant. Result rules are the same as in
        /// GetAuthTokenAsync.
        /// </summary>
        public async Task<GoogleTokenResponse> TokenFromAuthCodeAsync(string authorizationCode)
        {
            var client = this.GetHttpClient(GoogleApiWrapper.EndPointType.Auth);

            try
            {
                var formData = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("client_id", LicenseService.GOOGLE_CLIENT_ID),
                    new KeyValuePair<string, string>("code", authorizationCode),
                    new KeyValuePair<string, string>("client_secret", LicenseService.GOOGLE_CLIENT_SECRET),
                    new KeyValuePair<string, string>("grant_type", "authorization_code"),
                    new KeyValuePair<string, string>("redirect_uri", LicenseService.GOOGLE_OAUTH_AUTH_REDIRECT_URI)
                });
                var url = LicenseService.GOOGLE_OAUTH_URL + "token";

                var response = await client.PostAsync(url, formData).ConfigureAwait(false);
                if (response == null)
                {
                    return null;
                }
                else if (!HttpUtility.IsValidJsonResponse(response))
                {
                    return new GoogleTokenResponse { message = "Google request error", success = false };
                }
                else
                {
                    GoogleTokenResponse returnVal = JsonConvert.DeserializeObject<GoogleTokenResponse>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                    return returnVal;
                }

            }
            catch (Exception ex)
            {
                this.LastError = ex.Error();
                return null;
            }
        }

        /// <summary>
        /// Accepts an invite URL on behalf of the token's account, with the terms flags set to
        /// true. Returns true only when the body passes the JSON check and its success field is
        /// true. A thrown exception during the send is recorded in LastError and reported as false.
        /// </summary>
        public async Task<bool> AcceptAutomaticInviteAsync(string authToken, string inviteUrl)
        {
            var client = this.GetHttpClient(GoogleApiWrapper.EndPointType.CloudPrint);

            var httpContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("url", inviteUrl),
                    new KeyValuePair<string, string>("accept_tos", "true"),
                    new KeyValuePair<string, string>("gdocs_invite_accepts_terms", "true"),
                    new KeyValuePair<string, string>("using_default_account", "true")
                });

            var requestMessage = new HttpRequestMessage()
            {
                RequestUri = new Uri(GoogleCPEndpoints.Base + GoogleCPEndpoints.Commands.AcceptAutomaticInvite),
                Method = HttpMethod.Post,
                Content = httpContent,
                Headers =
                {
                    { "Authorization", $"Bearer {authToken}" }
                }
            };

            try
            {
                var result = await client.SendAsync(requestMessage).ConfigureAwait(false);
                if(result == null)
                {
                    return false;
                }
                else if (HttpUtility.IsValidJsonResponse(result))
                {
                    var response = JsonConvert.DeserializeObject<GoogleCloudPrintSimpleResponse>(await result.Content.ReadAsStringAsync().ConfigureAwait(false));
                    return response.success;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                this.LastError = ex.Error();
                return false;
            }
        }

        /// <summary>
        /// Polls the absolute URL given by the caller with no Authorization header, using the
        /// client cached under the Auth key. A body that fails the JSON check becomes a response
        /// carrying a warning rather than null, because the queue may have been registered anyway.
        /// Null therefore means only a thrown exception (recorded in LastError) or no response.
        /// </summary>
        public async Task<GoogleCloudPrintRegisterPollResponse> PollRegistrationAsync(string pollingUrl)
        {
            var client = this.GetHttpClient(GoogleApiWrapper.EndPointType.Auth);

            try
            {
                var result = await client.GetAsync(pollingUrl).ConfigureAwait(false);
                if (result == null)
                {
                    return null;
                }
                else if (HttpUtility.IsValidJsonResponse(result))
                {
                    return JsonConvert.DeserializeObject<GoogleCloudPrintRegisterPollResponse>(await result.Content.ReadAsStringAsync().ConfigureAwait(false));
                }
                else
                {
                    return new GoogleCloudPrintRegisterPollResponse
                    {
                        message = "Invalid polling error, print queue may have been registered in Google anyway."
                    };
                }
            }
            catch (Exception ex)
            {
                this.LastError = ex.Error();
                return null;
            }
        }

        /// <summary>
        /// Looks up the email of the account behind authToken. Only the send sits inside the try: a
        /// thrown network error ends in LastError and null, while deserialization happens
        /// afterwards.
        /// </summary>
        public async Task<string> GetUserEmailAsync(string authToken)
        {
            var client = this.GetHttpClient(GoogleApiWrapper.EndPointType.CloudPrint);

            var requestMessage = new HttpRequestMessage()
            {
                RequestUri = new Uri(GoogleCPEndpoints.Base + GoogleCPEndpoints.Commands.UserInfo),
                Method = HttpMethod.Get,
                Headers =
                {
                    { "Authorization", $"Bearer {authToken}" }
                }
            };


            HttpResponseMessage response = null;
            try
            {
                response = await client.SendAsync(requestMessage).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                this.LastError = ex.Error();
                return null;
            }
            if (response == null)
            {
                return null;
            }
            else if (HttpUtility.IsValidJsonResponse(response))
            {
                var result = JsonConvert.DeserializeObject<GoogleCloudPrintUserInfoResponse>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                if(result.success)
                {
                    return result.email;
                }
                else
                {
                    // A service-side failure also yields null, with LastError in the form
                    // "<message> CODE <errorCode>".
                    this.LastError = $"{result.message} CODE {result.errorCode}";
                    return null;
                }
                
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Registers a new queue under the given proxy id with a capabilities document. Success is
        /// judged only by a 2xx status, after which the body is deserialized; any other status
        /// gives null. Unlike the token methods, exceptions from the send are not caught here and
        /// reach the caller.
        /// </summary>
        public async Task<GoogleCloudPrintRegisterResponse> RegisterQueueAsync(string authToken, string proxy, string name, string capabilities)
        {
            var client = this.GetHttpClient(GoogleApiWrapper.EndPointType.CloudPrint);

            var formData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("proxy", proxy),
                new KeyValuePair<string, string>("name", name),
                new KeyValuePair<string, string>("capabilities", capabilities),
                new KeyValuePair<string, string>("default_action", "true"),
                new KeyValuePair<string, string>("status", "true")
            };

            var content = new FormUrlEncodedContent(formData);
            var requestMessage = new HttpRequestMessage()
            {
                RequestUri = new Uri(GoogleCPEndpoints.Base + GoogleCPEndpoints.Commands.Register),
                Method = HttpMethod.Post,
                Content = content,
                Headers =
                {
                    { "Authorization", $"Bearer {authToken}" }
                }
            };

            var response = await client.SendAsync(requestMessage).ConfigureAwait(false);
            bool success = response != null ? response.IsSuccessStatusCode : false; //statusCode == 200 = OK > 400 = Error
            if (success)
            {
                return JsonConvert.DeserializeObject<GoogleCloudPrintRegisterResponse>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Deletes the printer with this id. The success flag reflects only whether the status is
        /// 2xx, and exceptions from the send reach the caller.
        /// </summary>
        public async Task<GoogleCloudPrintSimpleResponse> UnregisterQueueAsync(string authToken, string googleId)
        {
            var client = this.GetHttpClient(GoogleApiWrapper.EndPointType.CloudPrint);
            var result = new GoogleCloudPrintSimpleResponse {success = false}; //yes this is a light response, they just send an HTTP status code 200 or an error code, nothing more.

            var formData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("printerid", googleId)
            };

            var content = new FormUrlEncodedContent(formData);
            var requestMessage = new HttpRequestMessage()
            {
                RequestUri = new Uri(GoogleCPEndpoints.Base + GoogleCPEndpoints.Commands.Delete),
                Method = HttpMethod.Post,
                Content = content,
                Headers =
                {
                    { "Authorization", $"Bearer {authToken}" }
                }
            };

            var response = await client.SendAsync(requestMessage).ConfigureAwait(false);
            result.success = response != null ? response.IsSuccessStatusCode : false; //statusCode == 200 = OK > 400 = Error

            return result;
        }

        /// <summary>
        /// Lists the queues registered under a proxy id, sending the id both as a query parameter
        /// and in the X-CloudPrint-Proxy header. extra_fields asks for the additional per-printer
        /// fields named in the URL. Returns null when there is no response or the body fails the
        /// JSON check.
        /// </summary>
        public async Task<GoogleCloudPrintListResponse> ListQueuesAsync(string authToken, string proxy)
        {
            var client = this.GetHttpClient(GoogleApiWrapper.EndPointType.CloudPrint);

            var requestMessage = new HttpRequestMessage()
            {
                RequestUri = new Uri($"{GoogleCPEndpoints.Base}{GoogleCPEndpoints.Commands.List}?proxy={proxy}&extra_fields=queuedCertVersion,csrChangedTime,measurementsVersion,updateUiTime"),
                Method = HttpMethod.Get,
                Headers =
                {
                    { "Authorization", $"Bearer {authToken}" },
                    { "X-CloudPrint-Proxy", proxy }
                }
            };

            var response = await client.SendAsync(requestMessage).ConfigureAwait(false);
            if (response == null)
            {
                return null;
            }
            else if (HttpUtility.IsValidJsonResponse(response))
            {
                return JsonConvert.DeserializeObject<GoogleCloudPrintListResponse>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sends printerid always, but each of proxy, name and capabilities only when it is
        /// non-empty after trimming. Passing null, empty or whitespace for any of them therefore
        /// leaves that field out of the form.
        /// </summary>
        public async Task<GoogleCloudPrintSimpleResponse> UpdateQueueAsync(string authToken, string googleId, string proxy, string name, string capabilities)
        {
            var client = this.GetHttpClient(GoogleApiWrapper.EndPointType.CloudPrint);
            var results = new GoogleCloudPrintSimpleResponse { success = false }; //yes this reply is barely descriptive, google just gives us an HTTP status 200 only on success

            var formData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("printerid", googleId)
            };

            // Example: name "  Front Desk " is sent as "Front Desk", while name "   " trims to
            // empty and is left out.
            var proxyStr = string.IsNullOrEmpty(proxy) ? string.Empty : proxy.Trim();
            if(!string.IsNullOrEmpty(proxyStr))
            {
                formData.Add(new KeyValuePair<string, string>("proxy", proxyStr));
            }

            
            var nameStr = string.IsNullOrEmpty(name) ? string.Empty : name.Trim();
            if (!string.IsNullOrEmpty(nameStr))
            {
                formData.Add(new KeyValuePair<string, string>("name", nameStr));
            }

            var capabilitiesStr = string.IsNullOrEmpty(capabilities) ? string.Empty : capabilities.Trim();
            if (!string.IsNullOrEmpty(capabilitiesStr))
            {
                formData.Add(new KeyValuePair<string, string>("capabilities", capabilitiesStr));
            }

            //Issue 37657: New Location Fields for location updates
            var location = ConfigurationManager.AppSettings["LocationFieldValue"];
            // The location is read from app settings and added only when it has non-whitespace
            // text of at most 256 characters, so a 300-character value is skipped without notice.
            // It is sent as a JSON physicalLocation object with source USER.
            if(!string.IsNullOrWhiteSpace(location) && location.Length <= 256)
            {
                formData.Add(new KeyValuePair<string, string>("local_settings", $"{{ \"physicalLocation\": {{ \"source\": \"USER\", \"value\": \"{location}\" }} }}"));
            }

            var content = new FormUrlEncodedContent(formData);
            var requestMessage = new HttpRequestMessage()
            {
                RequestUri = new Uri(GoogleCPEndpoints.Base + GoogleCPEndpoints.Commands.Update),
                Method = HttpMethod.Post,
                Content = content,
                Headers =
                {
                    { "Authorization", $"Bearer {authToken}" }
                }
            };

            // Exceptions from the send reach the caller. results.success is true only for a 2xx
            // status.
            var response = await client.SendAsync(requestMessage).ConfigureAwait(false);
            results.success = response != null ? response.IsSuccessStatusCode : false; //statusCode == 200 = OK > 400 = Error



            return results;
        }

        /// <summary>
        /// Fetches the queued jobs for one printer id. Returns null when there is no response, the
        /// body fails the JSON check, or the body deserializes to null. Otherwise it returns the
        /// jobs list, which Json.NET leaves null if the body has no jobs property.
        /// </summary>
        public async Task<List<GoogleCloudPrintJob>> FetchJobsAsync(string authToken, string printerId)
        {
            var client = this.GetHttpClient(GoogleApiWrapper.EndPointType.CloudPrint);

            var requestMessage = new HttpRequestMessage()
            {
                RequestUri = new Uri($"{GoogleCPEndpoints.Base}{GoogleCPEndpoints.Commands.FetchJobs}?printerid={printerId}&use_cjt=true&use_fingerprint=1"),
                Method = HttpMethod.Get,
                Headers =
                {
                    { "Authorization", $"Bearer {authToken}" }
                }
            };

            HttpResponseMessage response = await client.SendAsync(requestMessage).ConfigureAwait(false);
            if (response == null)
            {
                return null;
            }
            else if (HttpUtility.IsValidJsonResponse(response))
            {
                var result = JsonConvert.DeserializeObject<GoogleCloudPrintFetchResponse>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                if(result == null)
                {
                    return null;
                }
                else
                {
                    return result.jobs;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Retrieves the ticket for a job id. Only its cjt part is returned, and only when the body
        /// passes the JSON check and reports success; every other outcome gives null.
        /// </summary>
        public async Task<GoogleCloudPrintJobTicket> GetJobTicketAsync(string authToken, string jobId)
        {
            var client = this.GetHttpClient(GoogleApiWrapper.EndPointType.CloudPrint);

            var formData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("jobid", jobId)
            };

            var content = new FormUrlEncodedContent(formData);
            var requestMessage = new HttpRequestMessage()
            {
                RequestUri = new Uri(GoogleCPEndpoints.Base + GoogleCPEndpoints.Commands.JobTicket),
                Method = HttpMethod.Post,
                Content = content,
                Headers =
                {
                    { "Authorization", $"Bearer {authToken}" }
                }
            };

            var response = await client.SendAsync(requestMessage).ConfigureAwait(false);
            if (response == null)
            {
                return null;
            }
            else if (HttpUtility.IsValidJsonResponse(response))
            {
                var result = JsonConvert.DeserializeObject<GoogleCloudPrintJobTicketResponse>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                if(result.success)
                {
                    return result.cjt;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Streams the job's document from the absolute jobUrl into the file at downloadTo. The
        /// file is only opened when the status is 2xx, so a failed request writes nothing.
        /// </summary>
        public async Task<bool> DownloadJobAsync(string authToken, string jobUrl, string downloadTo)
        {
            var client = this.GetHttpClient(GoogleApiWrapper.EndPointType.CloudPrint);

            var requestMessage = new HttpRequestMessage()
            {
                RequestUri = new Uri(jobUrl),
                Method = HttpMethod.Get,
                Headers =
                {
                    { "Authorization", $"Bearer {authToken}" }
                }
            };

            HttpResponseMessage response = await client.SendAsync(requestMessage).ConfigureAwait(false);
            if (response == null)
            {
                return false;
            }
            else if (response.IsSuccessStatusCode)
            {
                // FileMode.Create truncates an existing file of the same name, and
                // FileShare.ReadWrite lets other readers open it while the copy runs. The using
                // block closes the file before true is returned, so the caller can open it
                // straight away.
                using (var downloadFile = new FileStream(downloadTo, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                {
                    await (await response.Content.ReadAsStreamAsync().ConfigureAwait(false)).CopyToAsync(downloadFile).ConfigureAwait(false);
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes a job by id and reports whether the status was 2xx; the body is never read.
        /// </summary>
        public async Task<bool> DeleteJobAsync(string authToken, string jobId)
        {
            var client = this.GetHttpClient(GoogleApiWrapper.EndPointType.CloudPrint);

            var formData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("jobid", jobId)
            };

            var content = new FormUrlEncodedContent(formData);
            var requestMessage = new HttpRequestMessage()
            {
                RequestUri = new Uri(GoogleCPEndpoints.Base + GoogleCPEndpoints.Commands.DeleteJob),
                Method = HttpMethod.Post,
                Content = content,
                Headers =
                {
                    { "Authorization", $"Bearer {authToken}" }
                }
            };

            var response = await client.SendAsync(requestMessage).ConfigureAwait(false);
            if (response == null)
            {
                return false;
            }
            else if (response.IsSuccessStatusCode)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reports a job's progress. text_status carries jobState.Status as free text, and
        /// semantic_state_diff carries the JSON built by StateDiffFromState. Returns whether the
        /// status was 2xx, and exceptions from the send reach the caller.
        /// </summary>
        public async Task<bool> SetJobStateAsync(string authToken, string jobId, GoogleApiJobState jobState)
        {
            var client = this.GetHttpClient(GoogleApiWrapper.EndPointType.CloudPrint);

            var formData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("jobid", jobId),
                new KeyValuePair<string, string>("text_status", jobState.Status)
            };

            var stateDiff = this.StateDiffFromState(jobState);
            formData.Add(new KeyValuePair<string, string>("semantic_state_diff", stateDiff));



            var content = new FormUrlEncodedContent(formData);
            var requestMessage = new HttpRequestMessage()
            {
                RequestUri = new Uri(GoogleCPEndpoints.Base + GoogleCPEndpoints.Commands.Control),
                Method = HttpMethod.Post,
                Content = content,
                Headers =
                {
                    { "Authorization", $"Bearer {authToken}" }
                }
            };

            var response = await client.SendAsync(requestMessage).ConfigureAwait(false);
            return response != null ? response.IsSuccessStatusCode : false;
        }

        /// <summary>
        /// Builds the semantic state diff JSON by precedence. A user action comes first, with the
        /// device action added when present; then a device action on its own; then Done. With none
        /// of these, the job is reported as DELETED. For example, with both actions empty, Done
        /// true gives {"type": "DONE"} and Done false gives {"type": "DELETED"}.
        /// </summary>
        public string StateDiffFromState(GoogleApiJobState jobState)
        {
            if (!string.IsNullOrEmpty(jobState.UserAction))
            {
                if (!string.IsNullOrEmpty(jobState.DeviceAction))
                {
                    // Example: UserAction "A" with DeviceAction "B" yields {"userAction":"A",
                    // "deviceAction":"B"}, while UserAction "A" alone takes the single-field
                    // branch below.
                    return $"{{\"userAction\":\"{jobState.UserAction}\", \"deviceAction\":\"{jobState.DeviceAction}\"}}";
                }
                else
                {
                    return $"{{\"userAction\": \"{jobState.UserAction}\"}}";
                }
            }
            else if(!string.IsNullOrEmpty(jobState.DeviceAction))
            {
                //google may reject the diff when both parts aren't provided, so the device action is sent for both.
                return $"{{\"userAction\":\"{jobState.DeviceAction}\", \"deviceAction\":\"{jobState.DeviceAction}\"}}";
            }
            else if(jobState.Done)
            {
                return $"{{\"type\": \"DONE\"}}";
            }
            else
            {
                return $"{{\"type\": \"DELETED\"}}";
            }
        }

        /// <summary>
        /// Disposes every cached client and empties the cache under the same lock GetHttpClient
        /// uses. The next GetHttpClient call for each endpoint type then creates a new client. A
        /// client already handed to a caller is among those disposed.
        /// </summary>
        public static void ResetConnections()
        {
            HttpClient item;
            lock (_httpLocker)
            {
                var keys = _httpCache.Keys.ToArray();
                for (var x = 0; x < keys.Length; x++)
                {
                    item = _httpCache[keys[x]];
                    item.Dispose();
                    _httpCache[keys[x]] = null;
                }
                _httpCache.Clear();
            }
        }
        /// <summary>
        /// Returns the cached client for endPointType, creating it on first use. Creation happens
        /// inside the lock, so concurrent first calls still share one client per key.
        /// </summary>
        private HttpClient GetHttpClient(string endPointType)
        {
            HttpClient client = null;
            lock (_httpLocker)
            {
                if (!_httpCache.ContainsKey(endPointType))
                {
                    var handler = new HttpClientHandler();
                    client = new HttpClient(handler);
                    // Adds HttpUtility.TIMEOUT seconds to HttpClient's default 100-second timeout
                    // rather than replacing it; a TIMEOUT of 30, for example, would give 130
                    // seconds.
                    client.Timeout = client.Timeout.Add(TimeSpan.FromSeconds(HttpUtility.TIMEOUT));
                    _httpCache.Add(endPointType, client);
                }
                else
                {
                    client = _httpCache[endPointType];
                }
            }

            return client;
        }
    }
}
