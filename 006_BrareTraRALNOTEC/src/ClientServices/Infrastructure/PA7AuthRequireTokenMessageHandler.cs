/*
 * Rewrites HTTP client responses to 403 Forbidden when a 200 OK answers a request lacking an
 * Authorization header, or when sending fails.
 */
namespace BrareTra.RALNOTEC.ClientServices.Infrastructure
{
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;

    public class PA7AuthRequireTokenMessageHandler : DelegatingHandler
    {
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            try
            {
                var response = await base.SendAsync(request, cancellationToken);
                // A 200 without credentials becomes 403, while other statuses such as 404 pass
                // through unchanged.
                if (response.StatusCode == HttpStatusCode.OK && response.RequestMessage.Headers.Authorization == null)
                {
                    response.StatusCode = HttpStatusCode.Forbidden;
                }

                return response;
            }
            catch
            {
                // Any send exception, cancellation included, becomes a fresh 403 instead of
                // propagating to the caller.
                return new HttpResponseMessage(HttpStatusCode.Forbidden);
            }

        }
    }
}
