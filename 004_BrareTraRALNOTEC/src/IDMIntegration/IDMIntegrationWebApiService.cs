using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using NLog;

namespace BrareTra.RALNOTEC.IDMIntegration
{
    internal interface IIDMIntegrationWebApiService
    {
        /// <summary>
        /// Authorize with the Integration Token (Use this for stored tokens)
        /// </summary>
        /// <param name="integrationToken"></param>
        /// <returns></returns>
        Task<APIResult> AuthorizeAsync(string integrationToken);

        /// <summary>
        /// Register with Host Account (Use this for the first time login
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<APIResult<RegisterResult>> RegisterAsync(RegisterRequest request);
        /// <summary>
        /// Get Information about the Registered (authorized) Integration Token
        /// </summary>
        /// <returns></returns>
        Task<APIResult<RegisterInfo>> InfoAsync();
        /// <summary>
        /// Upload bzip2 Compressed Zip File
        /// </summary>
        /// <param name="uploadFrom">Uploader WILL get disposed</param>
        /// <returns>Result</returns>
        Task<APIResult> UploadAsync(Stream uploadFrom);
    }

    internal class IDMIntegrationWebApiService : BaseAPIService, IIDMIntegrationWebApiService
    {
        public IDMIntegrationWebApiService(string uri) : base(uri)
        {
        }

        public async Task<APIResult> AuthorizeAsync(string integrationToken)
        {
            // The token is URL-encoded, so characters like '&', '+' or '#' in it reach the server
            // unchanged.
            return await this.GetAsync($"api/idm/AuthorizeIntegrationToken?token={Uri.EscapeDataString(integrationToken)}").ConfigureAwait(false);
        }

        public async Task<APIResult<RegisterResult>> RegisterAsync(RegisterRequest request)
        {
            return await this.PostAsync<RegisterRequest, RegisterResult>(@"api/idm/Register", request).ConfigureAwait(false);
        }

        public async Task<APIResult<RegisterInfo>> InfoAsync()
        {
            return await this.GetAsync<RegisterInfo>(@"api/idm/Info").ConfigureAwait(false);
        }

        public async Task<APIResult> UploadAsync(Stream uploadFrom)
        {
            // A null stream is rejected before any request is made.
            if (uploadFrom == null) throw new ArgumentNullException(nameof(uploadFrom));
            // The content is built by a factory passed to the base class rather than built here;
            // the stream is wrapped as the single multipart part named "uploadedFile".
            var result = await this.PostAsync(@"api/idm/Upload", () =>
            {
                var content = new StreamContent(uploadFrom);
                var multiPart = new MultipartFormDataContent();
                multiPart.Add(content, "uploadedFile");
                return multiPart;
            }).ConfigureAwait(false);
            // The stream is closed here once the post has been awaited, as the interface promises,
            // so callers must not reuse it. If the post throws, this line is skipped and the
            // stream stays open.
            uploadFrom.Close();
            return result;
        }
    }
}
