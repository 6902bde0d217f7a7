/*
 * Tests the clients that WebApiServiceFactory builds against an HttpListener on a free loopback
 * port. Each test starts Answer before calling the client, so the listener serves exactly one
 * request in the background. While serving it, the listener records the method, path,
 * Authorization header and body. The test awaits that task after the call, then checks the
 * recorded request and the client's result.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.Models;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The client-side web API classes as the factory builds them, against a listener on this
    /// machine that answers like the client web API.
    /// </summary>
    public class WebApiClientTests : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _baseAddress;
        private string _request;
        private string _requestBody;
        private string _authorization;

        public WebApiClientTests()
        {
            // Port 0 makes the system choose a free port, and the probe is stopped so HttpListener
            // can take the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _baseAddress = "http://127.0.0.1:" + port + "/";
            // HttpListener requires prefixes to end in "/", which the base address does.
            _listener.Prefixes.Add(_baseAddress);
            _listener.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        /// <summary>
        /// Answers the next request with the given status and JSON body, noting what was asked.
        /// </summary>
        private Task Answer(HttpStatusCode status, string json)
        {
            return Task.Run(() =>
            {
                // GetContext blocks until a request arrives, which is why the whole handler runs
                // in Task.Run.
                var context = _listener.GetContext();
                _request = context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery;
                _authorization = context.Request.Headers["Authorization"];
                // The body is read fully before the response is written, so the recorded body is
                // complete when the task ends.
                using (var reader = new StreamReader(context.Request.InputStream))
                    _requestBody = reader.ReadToEnd();
                var body = Encoding.UTF8.GetBytes(json);
                context.Response.StatusCode = (int)status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                // Closing the response sends it and ends the exchange the client is waiting on.
                context.Response.Close();
            });
        }

        [Fact]
        public async Task ServerClientReadsStatisticsFromInfoRoute()
        {
            var server = Answer(HttpStatusCode.OK, "{\"ApiServerId\":3,\"AvgProcessJobTime\":120}");
            IServerWebApiService client = new WebApiServiceFactory().CreateServerService(_baseAddress);

            var result = await client.GetStatisticsAsync();
            await server;

            // The statistics call is expected as a GET on /printapi/info/stats with no query.
            Assert.Equal("GET /printapi/info/stats", _request);
            Assert.True(result.Success);
            Assert.Equal(3, result.Data.ApiServerId);
            Assert.Equal(120, result.Data.AvgProcessJobTime);
        }

        [Fact]
        public async Task RulesClientPutsJobToProcessRouteWithToken()
        {
            var server = Answer(HttpStatusCode.OK, "{\"CancelReason\":13}");
            IRulesWebApiService client = new WebApiServiceFactory().CreateRulesService(_baseAddress);
            // The token given to AuthorizeAsync is expected back as a Bearer Authorization header
            // on the next call.
            await client.AuthorizeAsync("abc");

            var result = await client.ProcessJobAsync(new JobSubmission { DocumentName = "report.pdf" },
                PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave);
            await server;

            // The two stages are expected in the query by their enum names.
            Assert.Equal("PUT /printapi/rules/process?startStage=JobInitialization&stopAfterStage=JobSave", _request);
            Assert.Equal("Bearer abc", _authorization);
            Assert.Contains("\"DocumentName\":\"report.pdf\"", _requestBody);
            Assert.True(result.Success);
            Assert.Equal(PAJobCancellationReason.Custom, result.Data.CancelReason);
        }

        [Fact]
        public async Task FailedCallReportsStatusAndMessage()
        {
            // The error body is a JSON string. Its text is expected in Message and the 404 status
            // in NotFound.
            var server = Answer(HttpStatusCode.NotFound, "\"no such queue\"");
            IReleaseWebApiService client = new WebApiServiceFactory().CreateReleaseService(_baseAddress);

            var result = await client.GetReleaseQueueAsync(7);
            await server;

            Assert.Equal("GET /printapi/queues/release/7", _request);
            Assert.False(result.Success);
            Assert.True(result.NotFound);
            Assert.Contains("no such queue", result.Message);
        }

        [Fact]
        public async Task UnreachableServerIsAFailureNotAnException()
        {
            // With the listener stopped the connection fails. The client is expected to return a
            // failed result and keep the exception in LastException instead of throwing.
            _listener.Stop();
            var client = new WebApiServiceFactory().CreateServerService(_baseAddress);

            var result = await client.PingAsync();

            Assert.False(result.Success);
            Assert.NotNull(client.LastException);
        }
    }
}
