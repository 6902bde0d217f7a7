/*
 * HTTP client base that keeps an endpoint string and chooses its message handler from the
 * process-wide TLS setting.
 */
using NLog;
using System.Net;
using System.Net.Http;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
	public class BaseRequest : HttpClient
	{
		private static ILogger Logger = LogManager.GetCurrentClassLogger();

		private string Endpoint { get; set; }

		public BaseRequest(string endpoint, HttpMessageHandler handler) : base(handler)
		{
			this.Endpoint = endpoint;
		}

		public static HttpMessageHandler GetHandler(string url)
		{
			// Exact equality, so a combined value such as Tls11 | Tls12 gets a WebRequestHandler.
			if (ServicePointManager.SecurityProtocol == SecurityProtocolType.Tls12)
			{
				return new HttpClientHandler();
			}
			return new WebRequestHandler();
		}
	}
}
