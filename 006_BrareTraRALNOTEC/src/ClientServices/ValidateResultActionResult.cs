using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// A ValidateResult as the action's answer: 200 when it succeeded, 403 for a security
    /// violation, else 400; the result itself is the body.
    /// </summary>
    public class ValidateResultActionResult : IHttpActionResult
    {
        private readonly ValidateResult _result;
        private readonly HttpRequestMessage _request;

        public ValidateResultActionResult(ValidateResult result, HttpRequestMessage request)
        {
            _result = result;
            _request = request;
        }

        public Task<HttpResponseMessage> ExecuteAsync(CancellationToken cancellationToken)
        {
            var status = _result.Success ? HttpStatusCode.OK
                : _result.SecurityViolation ? HttpStatusCode.Forbidden : HttpStatusCode.BadRequest;
            return Task.FromResult(_request.CreateResponse(status, _result));
        }
    }
}
