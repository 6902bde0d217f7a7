/*
 * Wraps an inner handler and limits each request sent through it to ten seconds. Before passing
 * the request on, it records that span as the request's timeout. It then links a cancellation
 * source to the caller's token and sets it to cancel after that span.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.Common
{
    internal class PAHttpMessageHandler : DelegatingHandler
    {
        public PAHttpMessageHandler(HttpMessageHandler innerHandler) : base(innerHandler)
        {
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Awaiting inside the using keeps the linked source alive until the inner send
            // completes; returning the task without awaiting would dispose it while the request is
            // still running.
            using (var cts = TimeoutCancellationTokenSource(request, cancellationToken))
            {
                return await base.SendAsync(request, cts.Token);
            };
        }

        private CancellationTokenSource TimeoutCancellationTokenSource(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            TimeSpan timeSpan = TimeSpan.FromSeconds(10);

            HttpRequestExtensions.SetTimeout(request, timeSpan);

            // Linking means either the caller's own cancellation or the ten-second timer cancels
            // the inner send.
            var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            cts.CancelAfter(timeSpan);

            return cts;
        }
    }
}
