using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    /// <summary>
    /// Request for the central user store. Each call returns its own result, and failures are
    /// reported through the return value rather than thrown.
    /// </summary>
    public class UserRequest : BaseRequest
    {
        ///<inheritdoc />
        [IgnoreDataMember]
        private string _cacheKey {
            get;
            set;
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }

        private string SerializeOpen()
        {
            string body = this.Serialize();
            body = body.Substring(0, body.LastIndexOf('}')).TrimEnd();
            return body.EndsWith("{") ? body : body + ",";
        }

        /// <summary>
        /// Check if an user exists in the BrareTra vault based on its email
        /// </summary>
        /// <param name="token">The encrypted token</param>
        /// <param name="email">Email of the user to check</param>
        /// <returns>Boolean value {true} if exists; otherwise {false}</returns>
        public async Task<bool> UserExistsAsync(string token, string email)
        {
            var userInfo = await GetUserAsync(token, email).ConfigureAwait(false);
            // True only when the GET succeeds and returns a non-blank body. A failed request and a
            // missing user both give false.
            return (userInfo != null);
        }

        /// <summary>
        /// Gets a user from the BrareTra vault based on its email
        /// </summary>
        /// <param name="token">The encrypted token</param>
        /// <param name="email">Email of the user to get</param>
        /// <returns>An object of {BrareTra.RALNOTEC.RemotePrintIntegration.Models.User} if exists; otherwhise {null}</returns>
        public async Task<User> GetUserAsync(string token, string email)
        {
            User user = null;
            // The email is passed to the requester as the user identifier on the users endpoint.
            HttpResponseMessage response = await HttpRequester.HttpGetAsync(token, email, null, HttpRequester.UsersEndpoint).ConfigureAwait(false);
            if (null != response && response.IsSuccessStatusCode)
            {
                // The body is read only after a successful status, so a failed lookup never
                // reaches deserialization.
                string jsonResult = await (response.Content as StreamContent).ReadAsStringAsync().ConfigureAwait(false);
                if (!string.IsNullOrWhiteSpace(jsonResult))
                {
                    // A body of the JSON literal null deserializes to null, so the caller still
                    // gets null.
                    user = JsonConvert.DeserializeObject<User>(jsonResult);
                }
            }
            return user;
        }

        /// <summary>
        /// Gets a list of users from the BrareTra vault
        /// </summary>
        /// <param name="token">The encrypted token</param>
        /// <returns>An object of {List<BrareTra.RALNOTEC.RemotePrintIntegration.Models.User>} if exists; otherwhise {empty List}</returns>
        public async Task<List<User>> GetUsersAsync(string token)
        {
            // Starts as an empty list so a failed call or blank body yields an empty list.
            List<User> users = new List<User>();
            // The admin and users endpoints are joined directly, so the path is AdminEndpoint
            // followed immediately by UsersEndpoint.
            HttpResponseMessage response = await HttpRequester.HttpGetAsync(token, null, string.Concat(HttpRequester.AdminEndpoint, HttpRequester.UsersEndpoint)).ConfigureAwait(false);
            if (null != response && response.IsSuccessStatusCode)
            {
                string jsonResult = await (response.Content as StreamContent).ReadAsStringAsync().ConfigureAwait(false);
                if (!string.IsNullOrWhiteSpace(jsonResult))
                {
                    // A body of the JSON literal null makes this return null instead of an empty
                    // list.
                    users = JsonConvert.DeserializeObject<List<User>>(jsonResult);
                }
            }
            return users;
        }

        /// <summary>
        /// Creates a user in the BrareTra vault
        /// </summary>
        /// <param name="token">The encrypted token</param>
        /// <param name="user">The {code} user</param>
        /// <returns>An object of {BrareTra.RALNOTEC.RemotePrintIntegration.Models.ApiResponse<bool>} that tell if the user was success created or not</returns>
        public async Task<ApiResponse<bool>> AddUserAsync(string token, User user)
        {
            // A single add goes through the batch call, so both share the same payload shape and
            // error handling.
            List<User> users = new List<User>();
            users.Add(user);
            ApiResponse<string[]> response = await AddMultipleUsersAsync(token, users);
            // Only the success flag, status code and error text are carried over. No per-user
            // result array is returned.
            return new ApiResponse<bool> { Result = response.Result, CodeHttp = response.CodeHttp, ErrorMessage = response.ErrorMessage };
        }

        /// <summary>
        /// Creates multiple users in the BrareTra vault
        /// </summary>
        /// <param name="token">The encrypted token</param>
        /// <param name="users">The list of {BrareTra.RALNOTEC.RemotePrintIntegration.Models.User} to add</param>
        /// <returns>An object of {BrareTra.RALNOTEC.RemotePrintIntegration.Models.ApiResponse<string[]>} that tell if the users were success created or not</returns>
        public async Task<ApiResponse<string[]>> AddMultipleUsersAsync(string token, List<User> users)
        {
            ApiResponse<string[]> apiResponse = new ApiResponse<string[]> { Result = false };
            // An empty User stands in when no local administrator is set, so the field is never
            // serialized as null.
            Models.User localAdmininistrator = this.LocalAdmininistrator ?? new Models.User();
            // The payload adds LocalAdmininistrator, Users and a Cancel flag that is always false.
            // The property names come from nameof, so renaming those properties changes the JSON
            // keys.
            string json = string.Concat(this.SerializeOpen(), "\"", nameof(LocalAdmininistrator), "\":", JsonConvert.SerializeObject(localAdmininistrator), ",\"", nameof(Users), "\":", JsonConvert.SerializeObject(users), ",\"Cancel\": false}");
            HttpResponseMessage response = await HttpRequester.HttpPostAsync(token, null, json, HttpRequester.UsersEndpoint).ConfigureAwait(false);
            string data = await (response.Content as StreamContent).ReadAsStringAsync().ConfigureAwait(false);
            if (null != response && response.IsSuccessStatusCode)
            {
                apiResponse.Result = true;
            }
            else
            {
                string erros = data;
                // When the import-errors header is present, its values replace the body as the
                // error text. Each value ends with CRLF, so values "a" and "b" give "a\r\nb\r\n".
                if (response.Headers.TryGetValues("Ts3User-Import-Errors", out var headerValues))
                {
                    erros = string.Empty;
                    foreach (var headerValue in headerValues)
                        erros += headerValue + "\r\n";
                }
                // Status code and error text are set only on failure. On success they keep their
                // defaults.
                apiResponse.CodeHttp = response.StatusCode;
                apiResponse.ErrorMessage = erros;
            }
            return apiResponse;
        }

        /// <summary>
        /// Edits an existing user in the BrareTra vault
        /// </summary>
        /// <param name="token">The encrypted token</param>
        /// <param name="updatedUser">{BrareTra.RALNOTEC.RemotePrintIntegration.Models.User} to edit</param>
        /// <returns>Boolean value {true} if updated; otherwise {false}</returns>
        public async Task<bool> UpdateUserAsync(string token, User updatedUser)
        {
            bool result = false;
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore // For no overwrite user property with happened to be null
            };
            // Null properties are left out of the patch, so only the fields that are set change on
            // the server.
            string json = JsonConvert.SerializeObject(updatedUser, settings);
            // The user's Email selects the record to patch, so it must be set on updatedUser.
            HttpResponseMessage response = await HttpRequester.HttpPatchAsync(token, updatedUser.Email, json, HttpRequester.UsersEndpoint).ConfigureAwait(false);
            if (null != response && response.IsSuccessStatusCode)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Deletes an existing user in the BrareTra vault
        /// </summary>
        /// <param name="token">The encrypted token</param>
        /// <param name="userEmail">Email of the user to delete</param>
        /// <returns>An object of {BrareTra.RALNOTEC.RemotePrintIntegration.Models.ApiResponse<string[]>} that tell if the user was success deleted or not</returns>
        public async Task<ApiResponse<string[]>> DeleteUserAsync(string token, string userEmail)
        {
            ApiResponse<string[]> apiResponse = new ApiResponse<string[]> { Result = false };
            Models.User localAdmininistrator = this.LocalAdmininistrator ?? new Models.User();
            // Unlike the batch delete, this payload has no Users key. The target email goes to the
            // requester separately.
            string json = string.Concat(this.SerializeOpen(), "\"", nameof(LocalAdmininistrator), "\":", JsonConvert.SerializeObject(localAdmininistrator), "}");
            HttpResponseMessage response = await HttpRequester.HttpDeleteAsync(token, userEmail, json, HttpRequester.UsersEndpoint).ConfigureAwait(false);
            string data = await (response.Content as StreamContent).ReadAsStringAsync().ConfigureAwait(false);
            if (null != response && response.IsSuccessStatusCode)
            {
                apiResponse.Result = true;
            }
            else
            {
                string erros = data;
                // Same error handling as the add: header values, when present, replace the
                // response body.
                if (response.Headers.TryGetValues("Ts3User-Import-Errors", out var headerValues))
                {
                    erros = string.Empty;
                    foreach (var headerValue in headerValues)
                        erros += headerValue + "\r\n";
                }
                apiResponse.CodeHttp = response.StatusCode;
                apiResponse.ErrorMessage = erros;
            }
            return apiResponse;
        }

        /// <summary>
        /// Deletes multiple users in the BrareTra vault
        /// </summary>
        /// <param name="token">The encrypted token</param>
        /// <param name="usersEmail">The list of users email to delete</param>
        /// <returns>An object of {BrareTra.RALNOTEC.RemotePrintIntegration.Models.ApiResponse<string[]>} that tell if the users were success deleted or not</returns>
        public async Task<ApiResponse<string[]>> DeleteMultipleUsersAsync(string token, List<string> usersEmail)
        {
            ApiResponse<string[]> apiResponse = new ApiResponse<string[]> { Result = false };
            Models.User localAdmininistrator = this.LocalAdmininistrator ?? new Models.User();
            // Here the Users key holds a list of email strings, not User objects.
            string json = string.Concat(this.SerializeOpen(), "\"", nameof(Users), "\":", JsonConvert.SerializeObject(usersEmail), ",\"", nameof(LocalAdmininistrator), "\":", JsonConvert.SerializeObject(localAdmininistrator), "}");
            // No single email is passed. The targets travel only in the JSON body.
            HttpResponseMessage response = await HttpRequester.HttpDeleteAsync(token, null, json, HttpRequester.UsersEndpoint).ConfigureAwait(false);
            string data = await (response.Content as StreamContent).ReadAsStringAsync().ConfigureAwait(false);
            if (null != response && response.IsSuccessStatusCode)
            {
                apiResponse.Result = true;
            }
            else
            {
                string erros = data;
                // Header values, when present, take precedence over the response body as the error
                // text.
                if (response.Headers.TryGetValues("Ts3User-Import-Errors", out var headerValues))
                {
                    erros = string.Empty;
                    foreach (var headerValue in headerValues)
                        erros += headerValue + "\r\n";
                }
                apiResponse.CodeHttp = response.StatusCode;
                apiResponse.ErrorMessage = erros;
            }
            return apiResponse;
        }

        public override string ToString()
        {
            return ((Users[0])?.Email ?? "*Without email") + "__caches";
        }
    }
}
