using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.Common
{
  /// <summary>
  /// An <see cref="HttpMessageHandler"/> that mimics <see cref="HttpClient"/>'s Timeout behavior.
  /// </summary>
  /// <remarks>
  /// This approach is recommended by Microsoft due to <see cref="HttpClient"/>'s <see cref="CancellationToken"/> implementation
  /// https://github.com/dotnet/runtime/issues/21965
  /// It can be set in the <see cref="HttpRequestMessage.Properties"/> with <see cref="HttpRequestMessageExtensions.SetTimeout"/>
  /// </remarks>
  internal class TimeoutHandler : DelegatingHandler
  {
    #region Protected Methods

    protected override async Task<HttpResponseMessage> SendAsync(
        HttpRequestMessage request, 
        CancellationToken cancellationToken)
    {
      // The returned source is never disposed, so each request's timer lives until it fires or is
      // collected.
      var ctsTimeout = this.CreateTimeoutToken(request, cancellationToken);
      // When the timeout fires the caller sees an OperationCanceledException, the same as a caller
      // cancellation.
      return await base.SendAsync(request, ctsTimeout.Token);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Create CancellationToken based on custom RequestTimeout.
    /// </summary>
    /// <param name="request">HTTP request.</param>
    /// <param name="cancellationToken">CancellationToken.</param>
    /// <returns>CancellationTokenSource.</returns>
    private CancellationTokenSource CreateTimeoutToken(
         HttpRequestMessage request, 
        CancellationToken cancellationToken)
    {
      // Obtain the timeout from the Request.
      var timeout = HttpRequestExtensions.GetTimeout(request)
          ?? TimeSpan.FromMilliseconds(System.Threading.Timeout.Infinite);

      // With no timeout set, Infinite (-1 ms) means this source never cancels on its own; a
      // negative timeout other than -1 throws ArgumentOutOfRangeException.
      var cts = new CancellationTokenSource(timeout);
      // Links the caller's token so cancelling it also cancels the request; the registration is
      // never disposed.
      cancellationToken.Register(cts.Cancel);
      return cts;
    }

    #endregion
  }
}
