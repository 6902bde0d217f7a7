/*
 * Keeps a long-running XMPP session with Google's notification server for a print proxy and turns
 * incoming print-job messages into calls on an IGoogleNotificationHandler. StartListen runs Listen
 * on a background task. Listen logs in through IGoogleAPIService to get the account email and
 * access token, opens a TLS connection, authenticates and subscribes, then hands over to
 * RecieveMessages until it is cancelled or the connection drops. StopListen, IsConnected and the
 * receive loop coordinate through the shared CancellationTokenSource and the _listenTask
 * reference. _ReportError sends errors both to the API service's error list and to the handler.
 */
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.GoogleIntegration.CloudPrintXMPP;
using BrareTra.RALNOTEC.Models;
using System;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.GoogleIntegration
{
    /// <summary>
    /// Establishes connection to Google XMPP notification server and waits (listens) notifications about print tasks.
    /// Also used to check connectivity status of the proxy.
    /// </summary>
    public class GoogleNotifier
    {
        /// <summary>
        /// Set on every StartListen call, even when a listen task is already running, and used by
        /// _ReportError and the receive loop.
        /// </summary>
        private IGoogleNotificationHandler _googleNotificationsHandler;
        private WebResponse _webResponse;
        /// <summary>
        /// _client and _sslStream are replaced on each Connect attempt, and the protocol object
        /// reads and writes through the stream.
        /// </summary>
        private TcpClient _client;
        private SslStream _sslStream;
        /// <summary>
        /// Each successful Login creates a new one from the account email and access token, so
        /// Connect and the later steps need Login to run first.
        /// </summary>
        private CloudPrintXMPPProtocol _protocol;
        /// <summary>
        /// Replaced each time a new listen task starts; RecieveMessages checks the instance that is
        /// current when it begins.
        /// </summary>
        private CancellationTokenSource listenCancel;
        private static NLog.ILogger logger = NLog.LogManager.GetCurrentClassLogger();
        private Task _listenTask;
        private IGoogleAPIService _googleAPIService;
        private ISettingsService _settingsService;
        /// <summary>
        /// When true, Connect gives the protocol the _logPath folder for logging traffic; otherwise
        /// LogPath is set to null.
        /// </summary>
        private bool _mitmLogging;
        private string _logPath;

        public GoogleNotifier()
        {
            _googleAPIService = new GoogleAPIService();
            _settingsService = new SettingsService();
            _mitmLogging = _settingsService.MITMLogging;
            _logPath = SettingsService.PAFolder;
        }

        public GoogleNotifier(IGoogleAPIService googleService, ISettingsService settingsService)
        {
            _googleAPIService = googleService;
            _settingsService = settingsService;
            // A null settings service is accepted here and simply turns traffic logging off.
            _mitmLogging = _settingsService != null && _settingsService.MITMLogging;
            _logPath = SettingsService.PAFolder;
        }

        /// <summary>
        /// Accepts only certificates without SSL policy errors
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="certificate"></param>
        /// <param name="chain"></param>
        /// <param name="sslPolicyErrors"></param>
        /// <returns></returns>
        private bool OnCertificateValidation(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Any policy error makes AuthenticateAsClient in Connect throw, and Listen catches
            // that and retries after 10 seconds.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Starts the listen (asynchronously).
        /// </summary>
        /// <param name="handler">The handler.</param>
        public void StartListen(IGoogleNotificationHandler handler)
        {
            _googleNotificationsHandler = handler;
            // A new task starts only when none exists or the previous one has ended, so calls made
            // while listening just swap the handler.
            if (_listenTask == null || _listenTask.IsCompleted || _listenTask.IsCanceled || _listenTask.IsFaulted)
            {
                listenCancel = new CancellationTokenSource();
                // StartNew with an async lambda yields a Task<Task>, and Unwrap makes _listenTask
                // track the whole Listen run rather than only its first synchronous part. The
                // token only prevents the start if it is already cancelled; after that, only
                // RecieveMessages reads it.
                _listenTask = Task.Factory.StartNew(() => this.Listen(), listenCancel.Token).Unwrap();
            }
        }

        /// <summary>
        /// Stops the listen.
        /// </summary>
        public void StopListen()
        {
            if (_listenTask != null && listenCancel != null)
            {
                // Cancelling does not abort a pending await; the receive loop sees it at its next
                // pass. Clearing the task makes IsConnected false at once and lets StartListen
                // start a fresh task.
                listenCancel.Cancel();
                _listenTask = null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this proxy is connected to the google printing.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this proxy instance is connected; otherwise, <c>false</c>.
        /// </value>
        public bool IsConnected
        {
            get
            {
                // True while the listen task exists and is still running, which includes the login
                // and reconnect retry phases, not only an open socket.
                return (((_listenTask != null) && (!_listenTask.IsCompleted) && (!_listenTask.IsCanceled) && (!_listenTask.IsFaulted)));
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is configured to connect to the google printing services.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is configured; otherwise, <c>false</c>.
        /// </value>
        public bool IsConfigured
        {
            get
            {
                return this._googleAPIService.CheckConfiguration();
            }
        }

        public string ProxyId { get { return this._googleAPIService.GetCloudPrintProxy(); } }

        /// <summary>
        /// Try to login to Google services. Returns GoogleNotificationError. NO_ERROR in case of success.
        /// </summary>
        private async Task<GoogleNotificationError> Login()
        {
            // An unusable access token is reported as INVALID_EXISTING_CREDENTIALS, so Listen can
            // refresh once and retry.
            if (!(await _googleAPIService.CheckAccessToken().ConfigureAwait(false)))
            {
                return GoogleNotificationError.INVALID_EXISTING_CREDENTIALS;
            }
            string xmpp_userName = (await _googleAPIService.GetCloudPrintPerson().ConfigureAwait(false)).email;
            // The access token is used as the XMPP password.
            string xmpp_userPassword = await _googleAPIService.GetAccessToken().ConfigureAwait(false);
            _protocol = new CloudPrintXMPPProtocol(xmpp_userName, xmpp_userPassword);
            return GoogleNotificationError.NO_ERROR;
        }

        /// <summary>
        /// Listen for messages from Google about new print jobs
        /// </summary>
        private async Task Listen()
        {
            while (true)
            {
                // Each pass logs in again before connecting, so a retry after a failed connection
                // uses a new protocol object and token.
                GoogleNotificationError result = await Login().ConfigureAwait(false);
                switch (result)
                {
                    case GoogleNotificationError.NO_ERROR:
                        break;
                    case GoogleNotificationError.INVALID_EXISTING_CREDENTIALS:
                        // Credentials get a single refresh and retry; a second failure ends
                        // listening and informs the handler.
                        _googleAPIService.RefreshAuthenticationTokenSynchronously();
                        result = await Login().ConfigureAwait(false);
                        if (result != GoogleNotificationError.NO_ERROR)
                        {
                            logger.Error(Resources.GoogleCloud_CredentialsInvalid);
                            this._ReportError(Resources.GoogleCloud_CredentialsInvalid, result);
                            this.StopListen();
                            return;
                        }
                        break;
                    case GoogleNotificationError.GCP_REQUEST_ERROR:
                        // Request errors and empty responses are treated as temporary: wait, then
                        // restart the whole pass, with no limit on retries.
                        await Task.Delay(10000).ConfigureAwait(false); // retry 10 seconds later.
                        continue;
                    case GoogleNotificationError.GCP_EMPTY_RESPONSE:
                        await Task.Delay(10000).ConfigureAwait(false); // retry 10 seconds later.
                        continue;
                    default:
                        logger.Error(Resources.GoogleCloud_UnknownProblem);
                        this._ReportError(Resources.GoogleCloud_UnknownProblem, result);
                        this.StopListen();
                        return;
                }
                bool connected;
                // Any exception from the TCP or TLS setup counts as a failed connection and is
                // retried after a delay instead of faulting the task.
                try
                {
                    connected = Connect();
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    connected = false;
                }
                if (!connected)
                {
                    await Task.Delay(10000).ConfigureAwait(false); // retry 10 seconds later.
                    continue;
                }
                // Exceptions from here or from RecieveMessages are not caught, so they fault
                // _listenTask; IsConnected then reads false and StartListen can start over. Once
                // the receive loop ends, Listen returns and does not reconnect on its own.
                await Authenticate().ConfigureAwait(false);
                await RecieveMessages().ConfigureAwait(false);
                return;
            }
        }

        /// <summary>
        /// Handle various error states
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <param name="googleErrorCategory"></param>
        private void _ReportError(string errorMessage, GoogleNotificationError googleErrorCategory)
        {
            this._googleAPIService.AddErrorMessage(errorMessage);
            // Uses the handler supplied to StartListen.
            this._googleNotificationsHandler.GoogleNotificationsError(googleErrorCategory);
        }

        /// <summary>
        /// Connect to Google XMPP notifications Server
        /// </summary>
        /// <returns>bool</returns>
        private bool Connect()
        {
            // The TLS handshake runs directly on the new socket, before any XMPP traffic.
            _client = new TcpClient("talk.google.com", 5223);
            _sslStream = new SslStream(_client.GetStream(), false, OnCertificateValidation, null);
            // A client certificate is loaded from a file path relative to the working directory
            // and offered during the handshake.
            var certificate = new X509Certificate2("Godel/local.GTalk.pfx", "PFX_PASSWORD_PLACEHOLDER");
            var certs = new X509Certificate2Collection();
            certs.Add(certificate);
            // Only TLS 1.2 and 1.1 are allowed, the server certificate must match this host name,
            // and the final false argument skips revocation checking.
            _sslStream.AuthenticateAsClient("talk.google.com", certs, System.Security.Authentication.SslProtocols.Tls12 | System.Security.Authentication.SslProtocols.Tls11, false);
            _protocol.LogPath = _mitmLogging ? this._logPath : null;
            _protocol.Connect(_sslStream);
            // Returns the socket state after the handshake; false makes Listen wait and retry.
            return _client.Connected;
        }

        /// <summary>
        /// Authenticate using a new protocol feature "X-GOOG-TOKEN"
        /// </summary>
        private async Task Authenticate()
        {
            // The subscription to print notifications happens only after authentication succeeds.
            GoogleNotificationError errorCategory = await _protocol.Authenticate();
            logger.Info("Authentication tried with result {0}", errorCategory);
            switch (errorCategory)
            {
                case GoogleNotificationError.NO_ERROR:
                    await _protocol.SubscribeForPrints();
                    break;
                // After StopListen the token is cancelled, so the RecieveMessages call that
                // follows exits without reading anything.
                case GoogleNotificationError.INVALID_CREDENTIAL:
                    this._ReportError(Resources.GoogleCloud_InvalidCredential, errorCategory);
                    this.StopListen();
                    break;
                default:
                    logger.Error(Resources.GoogleCloud_UnknownProblem);
                    // Any other result throws, which ends Listen and faults the listen task.
                    throw new Exception();
            }
        }

        /// <summary>
        /// Wait for messages from the server and send acknowledgments when being asked to
        /// </summary>
        private async Task RecieveMessages()
        {
            // Captured once, so if a later StartListen replaces listenCancel this loop keeps
            // checking the old source; only cancelling that source stops it.
            var cancel = listenCancel;
            while (cancel != null && !cancel.IsCancellationRequested)
            {
                // A dropped socket is reported as XMPP_CONNECTION_ERROR and ends listening, with
                // no reconnect from here.
                if (_client.Connected == false)
                {
                    this._ReportError(Resources.GoogleCloud_ClientTimout, GoogleNotificationError.XMPP_CONNECTION_ERROR);
                    this.StopListen();
                    break;
                }

                XmlElement response = await _protocol.GetResponse();
                // A null reply is skipped, and the loop goes back to the cancellation and
                // connection checks.
                if (response == null) continue;

                switch (response.LocalName)
                {
                    case "message":
                        logger.Info(Resources.GoogleCloud_XMPPMessageRecieved);
                        var tasks = Task.FromResult<object>(null);
                        var messageReader = new XmlNodeReader(response);
                        // The whole message element is deserialized into the job structure;
                        // exceptions from this and the field accesses below are not caught and end
                        // the listen task.
                        var messageSerializer = new XmlSerializer(typeof(XMPPPrintJobMessage));
                        XMPPPrintJobMessage message = (XMPPPrintJobMessage)messageSerializer.Deserialize(messageReader);
                        // The acknowledgement swaps from and to so that it goes back to the
                        // sender, and it carries the job id from show_dialog. It is sent before
                        // the handler runs, so the job is acknowledged even if handling fails.
                        _protocol.SendIQ(new XMPPResultInfo { to = response.Attributes["from"].Value, from = response.Attributes["to"].Value, id = message.iq.printjob.xmppJobInfo.show_dialog.id });
                        logger.Info(Resources.GoogleCloud_SentAcknowledgement, message.iq.printjob.xmppJobInfo.show_dialog.id);
                        if (_googleNotificationsHandler != null)
                        {
                            // The handler is awaited for each message, so messages are handled one
                            // at a time. A result other than NO_ERROR is reported with empty
                            // message text, and the loop continues.
                            GoogleNotificationError result = await _googleNotificationsHandler.GoogleNotificationsRecieved(message.iq.printjob.xmppJobInfo.show_dialog.id, message.iq.printjob.xmppJobInfo.show_dialog.task.title, message.iq.printjob.xmppJobInfo.show_dialog.printer.name, message.iq.printjob.xmppJobInfo.show_dialog.task.ticket_url, message.iq.printjob.xmppJobInfo.show_dialog.capabilities_doc_url, message.iq.printjob.xmppJobInfo.show_dialog.capability_hash, message.iq.printjob.xmppJobInfo.show_dialog.printer.proxy);
                            if (result != GoogleNotificationError.NO_ERROR)
                            {
                                this._ReportError("", result);
                            }
                        }
                        break;
                    case "iq":
                        // Other iq stanzas go to the protocol, and its boolean result is only
                        // logged. Elements with any other name are ignored.
                        bool pong = _protocol.ProcessInfoQuery(response);
                        logger.Info(Resources.GoogleCloud_ProcessInfoQuery, pong);
                        break;
                }
            }
        }
    }
}
