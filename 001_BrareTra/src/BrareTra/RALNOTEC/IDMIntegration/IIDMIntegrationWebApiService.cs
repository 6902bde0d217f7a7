using System.IO;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.IDMIntegration
{
    interface IIDMIntegrationWebApiService
    {
        /// <summary>
        /// Authorizes communication with the IDM System Manager Web API.
        /// </summary>
        /// <param name="integrationToken"></param>
        /// <returns></returns>
        Task<APIResult> AuthorizeAsync(string integrationToken);

        /// <summary>
        /// Reuses a token that was already obtained instead of authorizing again.
        /// </summary>
        void UseExistingToken(string token);

        /// <summary>
        /// Sends the registration request and returns what the server replied.
        /// </summary>
        Task<APIResult<RegisterResult>> RegisterAsync(RegisterRequest request);

        /// <summary>
        /// Reads the current registration details.
        /// </summary>
        Task<APIResult<RegisterInfo>> InfoAsync();

        /// <summary>
        /// Sends the contents of the stream to the server.
        /// </summary>
        Task<APIResult> UploadAsync(Stream toUpload);
    }
}
