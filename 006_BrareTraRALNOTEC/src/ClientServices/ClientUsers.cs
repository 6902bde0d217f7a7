using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using BrareTra.RALNOTEC.ClientServices.Infrastructure;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>A user of this program signed in by token (ClaimsIdentity.ToUser); an administrator holds every policy.</summary>
    public class UserBase : Models.User
    {
    }

    public class Administrator : UserBase
    {
    }

    public static class ClientUserExtensions
    {
        /// <summary>
        /// The user a token stands for: its id and name, and its role from the policies it holds
        /// (groups carry no role here); a server's token (no user id) gives a plain User.
        /// </summary>
        public static Models.User ToUser(this ClaimsIdentity identity, IGroupService groupService)
        {
            int userId;
            int.TryParse(identity.FindFirst(ClaimTypes.NameIdentifier)?.Value, out userId);
            Models.User user = userId == 0 ? new Models.User()
                : identity.HasClaim(PAClaimTypes.Policy, PAPolicies.BrareTraAdmin.ToString()) ? new Administrator() : new UserBase();
            user.UserId = userId;
            user.NetworkName = user.UserName = identity.Name;
            return user;
        }

        /// <summary>The header's values joined by commas; null when the request has none.</summary>
        public static string GetValuesShortList(this HttpHeaders headers, string name)
        {
            IEnumerable<string> values;
            return headers.TryGetValues(name, out values) ? string.Join(",", values) : null;
        }
    }

    /// <summary>A client call's outcome as the desktop client reads it: 200 with Success and Error.</summary>
    public class ResultWithError : IHttpActionResult
    {
        public ResultWithError(bool success, string error)
        {
            Success = success;
            Error = error;
        }

        public bool Success { get; private set; }
        public string Error { get; private set; }

        public Task<HttpResponseMessage> ExecuteAsync(CancellationToken cancellationToken)
        {
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new ObjectContent<ResultWithError>(this, new JsonMediaTypeFormatter()) });
        }
    }

    public static class InternalErrorResponseMessage
    {
        /// <summary>Ends the request with 500, the message and the exception (as the error detail policy lets it show).</summary>
        public static void ThrowHttpResponseException(HttpRequestMessage request, string message, Exception ex)
        {
            throw new HttpResponseException(request.CreateErrorResponse(HttpStatusCode.InternalServerError, message, ex));
        }
    }

    /// <summary>A random numeric PIN for a newly registered card.</summary>
    public class PinGenerator
    {
        public string GeneratePIN(int length)
        {
            var bytes = new byte[length];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(bytes);
            return new string(bytes.Select(b => (char)('0' + b % 10)).ToArray());
        }
    }
}
