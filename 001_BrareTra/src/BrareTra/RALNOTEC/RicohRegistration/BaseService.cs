/*
 * Builds one HttpClient per service with a fixed base address and User-Agent header, and hands it
 * to subclasses through the protected Client property. Requests sent through Client may use
 * relative URIs, which resolve against the base URL given to the constructor. Disposing the
 * service disposes that client.
 */
#region

using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Security.Cryptography.X509Certificates;

#endregion

namespace BrareTra.RALNOTEC.RicohRegistration {
    internal abstract class BaseService : IDisposable {
        /// <summary>
        ///     HttpClient to provide for communications with the BaseService API.
        /// </summary>
        private readonly HttpClient _client;

        private readonly WebRequestHandler _serverCertificateCustomValidationCallback;

        /// <summary>
        ///     Constructor for a providing communication with an BaseService environment.
        /// </summary>
        /// <param name="baseUrl">Base URL for the BaseService instance.</param>
        /// <param name="verifyCertificates">
        ///     Whether or not to verify SSL certificates. Suitable for when the customise has their
        ///     own certificate authority.
        /// </param>
        protected BaseService(String baseUrl, Boolean verifyCertificates = false) {
            // ServicePointManager.SecurityProtocol is process-wide, so constructing any service
            // forces TLS 1.2 for every later connection in the application, including connections
            // this class does not make.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            _serverCertificateCustomValidationCallback = new WebRequestHandler();
            if (!verifyCertificates) {
                _serverCertificateCustomValidationCallback.ServerCertificateValidationCallback += MyRemoteCertificateValidationCallback;
            }

            // HttpClient takes the handler at construction, so the handler must be fully
            // configured before this line.
            _client = new HttpClient(_serverCertificateCustomValidationCallback) {
                BaseAddress = new Uri(baseUrl)
            };
            // Every request sent through Client carries this header, because it is added to the
            // default headers rather than to a single request.
            _client.DefaultRequestHeaders.Add("User-Agent", "SampleRicohDeployment v5");
        }

        /// <summary>
        ///     HTTP client to allow for communication with the service.
        /// </summary>
        protected HttpClient Client {
            get { return _client; }
        }

        /// <summary>
        ///     Method to release any unmanaged resources.
        /// </summary>
        public void Dispose() {
            _client.Dispose();
        }

        private Boolean MyRemoteCertificateValidationCallback(Object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) {
            //Always accept  
            return true;
        }
    }
}
