/*
 * Runs one background listener per notifier. It checks the stored tokens, registers a proxy when
 * no proxy id is saved, asks the API service to manage printers, then opens a TLS socket to
 * talk.google.com and reads XMPP packets until the stream closes, cancellation is requested or a
 * packet fails. StartListen owns the task and its cancellation source, and cancels and waits for
 * any earlier run before starting another. ConfigureConnection creates the web response, TCP
 * client and TLS stream that OnLine and Close share, and Close disposes and nulls them. Packet
 * reading goes to the _xmpp protocol object: first until it reports Subscribed, then in the main
 * loop.
 */
using Newtonsoft.Json;
using NLog;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.GoogleIntegration.CloudPrintXMPP;
using BrareTra.RALNOTEC.Models;
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication.ExtendedProtection;
using System.Security.Authentication;
using System.Net.Configuration;
using BrareTra.RALNOTEC.Common.ClientHelpers;

namespace BrareTra.RALNOTEC.GoogleIntegration
{
    public class GoogleNotifier
    {
        /// <summary>
        /// Set inside the listener task, so it stays null until that task starts; it receives every
        /// status report.
        /// </summary>
        private IGoogleNotificationHandler _handler;
        /// <summary>
        /// Kept open for the life of a connection; if it is still set when the next
        /// ConfigureConnection runs, that call closes everything and throws.
        /// </summary>
        private WebResponse _streamingResponse;
        private TcpClient _tcpClient;
        private SslStream _sslStream;
        private CloudPrintXMPPProtocol _xmpp;
        private CancellationTokenSource _cancelSource;
        private static ILogger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// At most one listener task exists per notifier; StartListen replaces it only after
        /// waiting for the old one.
        /// </summary>
        private Task _listenTask = null;
        private IGoogleAPIService _googleAPIService;
        private ISettingsService _settingsService;
        private bool ignoreInvalidCert;
        private string _proxyId;

        /// <summary>
        /// Leaves both services null, so a later StartListen task fails as soon as it loads
        /// settings.
        /// </summary>
        public GoogleNotifier()
        {

        }

        public GoogleNotifier(IGoogleAPIService googleService, ISettingsService settingsService)
        {
            _googleAPIService = googleService;
            _settingsService = settingsService;

            // Any non-empty value, even "false", sets the flag.
            if (!string.IsNullOrEmpty(this._settingsService.GetValue("googlecloudprint.ignoreinvalidcert")))
            {
                this.ignoreInvalidCert = true;
            }

        }

        /// <summary>
        /// Accepts a certificate only when there are no policy errors, so a name mismatch or a
        /// broken chain makes the TLS handshake throw.
        /// </summary>
        private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }

        public void StartListen(IGoogleNotificationHandler handler)
        {
            // The previous run is cancelled and then waited for; the wait lasts until its setup
            // ends or its loop next checks the token.
            if (_listenTask != null)
            {
                StopListen();
                try
                {
                    _listenTask.Wait();
                }
                catch (AggregateException ex)
                {
                    _logger.Warn("Previous listener ended with: {0}", ex.InnerException != null ? ex.InnerException.Message : ex.Message);
                }
                _listenTask = null;
            }

            _cancelSource = new CancellationTokenSource();

            // The token stops the task only if it is cancelled before the task starts; once the
            // task is running, only the SocketListen loop checks it.
            _listenTask = Task.Run(async () =>
            {
                this._handler = handler;
                var settings = _settingsService.Load();
                _proxyId = settings.GoogleCloudPrintSettings.ProxyId;

                // A missing authentication code or access token ends the run here, before any
                // network connection, and the status goes to the handler.
                GoogleNotificationError error = await VerifyAccessToken();
                if (error != GoogleNotificationError.NoError)
                {
                    _handler.SetStatus(error);
                    return;
                }
                // After a successful RegisterProxy the settings are loaded again, so the proxy id
                // is read afresh.
                if (string.IsNullOrEmpty(settings.GoogleCloudPrintSettings.ProxyId))
                {
                    _logger.Debug("Proxy ID not found, registering proxy ...");
                    if (!await _googleAPIService.RegisterProxy())
                    {
                        _handler.SetStatus(GoogleNotificationError.RegistrationFailed);
                        // Throwing faults the listener task; the handler has already been told,
                        // and the next StartListen logs the exception.
                        throw new Exception("Failed to register Proxy");

                    }
                    else
                    {
                        //reload settings
                        settings = _settingsService.Load();
                        _proxyId = settings.GoogleCloudPrintSettings.ProxyId;
                    }
                }

                // A failure here is only logged; listening still goes ahead.
                if (!await _googleAPIService.ManagePrinters())
                {
                    _logger.Warn("Faild to manage printers.");
                }


                await SocketListen();

                _logger.Debug("Listener End.");
            }, _cancelSource.Token);
        }

        /// <summary>
        /// Only signals the token; the sockets stay open until the listen loop sees the signal and
        /// calls Close. Does nothing before the first StartListen.
        /// </summary>
        public void StopListen()
        {
            if (_cancelSource != null)
            {
                _cancelSource.Cancel();
            }
        }

        /// <summary>
        /// Constant false; no connection state is read.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return false;
            }
        }
        public bool IsConfigured
        {
            get
            {
                return false;
            }
        }
        public string ProxyId
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Checks only that the values are present, not that the token is valid. The authentication
        /// code is checked first, so a token missing both values gives InvalidGrant.
        /// </summary>
        private async Task<GoogleNotificationError> VerifyAccessToken()
        {
            GoogleSettingsToken token = await _googleAPIService.GetSettingsToken();

            if (string.IsNullOrEmpty(token.AuthenticationCode))
            {
                return GoogleNotificationError.InvalidGrant;
            }
            else if (string.IsNullOrEmpty(token.AccessToken))
            {

                _logger.Debug("[NOTIFIER] Access token is empty.  Trying to refresh access token");
                return GoogleNotificationError.TokenExpired;
            }

            return GoogleNotificationError.NoError;
        }

        /// <summary>
        /// Any exception from ConfigureConnection closes everything and ends the run. Its returned
        /// error code is not examined here. When setup closed the stream or never opened it, OnLine
        /// is false and the loop below ends at once.
        /// </summary>
        private async Task SocketListen()
        {


            try
            {
                _logger.Debug("Calling ConfigureConnection");
                await ConfigureConnection();
                _logger.Debug("Returned from ConfigureConnection");
                _logger.Debug("xmpp Initialized");
            }
            catch
            {
                _logger.Warn("SocketListen connection to configure connection failed");
                Close();
                return;
            }
            

            _logger.Debug("Starting Listen");

            // The short-circuit order matters: no packet is read once the stream is gone or
            // cancellation is requested, and a false from HandlePacket ends the loop. Each pass
            // handles one packet.
            while (OnLine() &&
                !_cancelSource.IsCancellationRequested &&
                HandlePacket()
                ) {  } ;

            _logger.Debug("Closing");

            

            Close();

        }

        /// <summary>
        /// Each field is checked before use and then nulled, so a second call does nothing.
        /// Afterwards OnLine reports offline, and the next ConfigureConnection no longer finds a
        /// leftover _streamingResponse.
        /// </summary>
        private void Close()
        {

            if (_sslStream != null)
            {
                _sslStream.Close();
                _sslStream.Dispose();
                _sslStream = null;
            }
            if (_tcpClient != null)
            {
                _tcpClient.Close();
                _tcpClient.Dispose();
                _tcpClient = null;
            }
            if (_streamingResponse != null)
            {
                _streamingResponse.Close();
                _streamingResponse = null;
            }
        }



        /// <summary>
        /// The steps run in this order: token check, settings URL request, TCP connect, socket
        /// options, TLS handshake, XMPP stream header, then packets until subscribed.
        /// </summary>
        private async Task<GoogleNotificationError> ConfigureConnection()
        {
            _logger.Debug("Configuring connection ...");

            try
            {
                _logger.Debug("Calling validate token ...");
                GoogleNotificationError error = await VerifyAccessToken();

                _logger.Debug("_handler.SetStatus(error) ...");
                // The status is reported even when it is NoError, so a successful check also
                // reaches the handler.
                _handler.SetStatus(error);

                if (error != GoogleNotificationError.NoError)
                {
                    return error;
                }
            }
            catch (Exception ex)
            {
                _logger.Warn("Calling _handle.SetStatus(error) failed");
            }
            

            // A response left over from a connection that was never closed stops setup;
            // SocketListen catches the throw.
            if (this._streamingResponse != null)
            {
                _logger.Warn("_streamingResponse not null");
                Close();
                throw new Exception("Server is offline");
            }

       
            _logger.Debug("Using settings url: " + _googleAPIService.GetSettingsUrl().ToString());

            // A blocking request; the response stays open until Close.
            this._streamingResponse = WebRequest.Create(_googleAPIService.GetSettingsUrl().ToString()).GetResponse();

            _logger.Debug("connecting _tcpClient to host talk.google.com");


            // The constructor connects synchronously, before the options below are set.
            this._tcpClient = new TcpClient("talk.google.com", 5223);

            _logger.Debug("_tcpClient connected");
            

            await Task.Run(() =>
            {
                _logger.Debug("connecting _tcpClient");
                _tcpClient.NoDelay = true;
                // A blocking read on this socket throws after 35000 ms (35 s) without data.
                _tcpClient.ReceiveTimeout = 35000;
                // Linger is on with a zero timeout, so closing drops the connection at once with a
                // reset instead of waiting for unsent data.
                _tcpClient.LingerState = new LingerOption(true, 0);
                _tcpClient.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.DontFragment, true);
                _logger.Debug("_tcpClient connected");
            });


            _logger.Debug("Making ssl/TLS stream");
            // Because leaveInnerStreamOpen is false, disposing this stream also closes the TCP
            // network stream.
            _sslStream = new SslStream(
                innerStream: _tcpClient.GetStream(),
                leaveInnerStreamOpen: false,
                userCertificateValidationCallback: new RemoteCertificateValidationCallback(ValidateServerCertificate)
            );

            try
            {
                _logger.Debug("Calling AuthenticateAsClient(ExtendedProtectionPolicy)");
                // The server certificate must match this host name. A handshake failure is logged
                // and returns TokenExpired without closing the socket.
                await _sslStream.AuthenticateAsClientAsync(
                    targetHost: "talk.google.com");
                _logger.Debug("Returning from AuthenticateAsClient(ExtendedProtectionPolicy)");
            }
            catch (Exception ex)
            {
                _logger.Info("Message: {0}", ex);
                
                return GoogleNotificationError.TokenExpired;
            }

            _logger.Debug("Calling _sslStream.WriteLine");
            _sslStream.WriteLine("<stream:stream to='" + "gmail.com" + "' xmlns='jabber:client' xmlns:stream='http://etherx.jabber.org/streams' version='1.0'>");

            try
            {
                // Reads packets until the protocol object reports Subscribed or the stream becomes
                // unreadable; any exception closes everything and returns TalkSubscribeFailed.
                while (_sslStream.CanRead && !this._xmpp.Subscribed)
                {
                    this._xmpp.HandlePacket();
                }
                _logger.Debug("ConfigureConnection Success");
                return GoogleNotificationError.NoError;
            }
            catch (Exception ex)
            {
                _logger.Warn("Closing because of:");
                _logger.Warn(ex.Message);
                _logger.Warn(ex.StackTrace);
                _logger.Warn("Closing cwmputator:");
                this.Close();
                return GoogleNotificationError.TalkSubscribeFailed;
            }
        }



        private bool OnLine()
        {
            
            return _sslStream != null && _sslStream.CanRead;
        }

        /// <summary>
        /// Handles one packet per call; returning true keeps the listen loop going.
        /// </summary>
        private bool HandlePacket()
        {
            try
            {
                this._xmpp.HandlePacket();
                return true;

            }
            catch (ObjectDisposedException ex)
            {
                _logger.Warn(ex.Message);
                
                return false;
            }
            catch (Exception ex)
            {
                _logger.Warn("Disconnected from Google Cloud Print with message: {0}", ex.Message);

                return false;
            }
            
        }
    }
}
