using System.Xml.Linq;

namespace BrareTra.RALNOTEC.GoogleIntegration.CloudPrintXMPP {
    using System;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Represents an authentication request received from Google's notification server.
    /// </summary>
    internal class AuthRequest : XmlMessage
    {

        /// <summary>
        /// Prefix namespace for the Google-specific attributes on the auth element.
        /// </summary>
        private XNamespace googNS = "google:mobile:xmpp";

        private XNamespace clientNS = "jabber:client";

        /// <summary>
        /// Constructs a new instance of the <see cref="AuthRequest"/> class.
        /// </summary>
        public AuthRequest()
        {
            // Declaring the "ga" prefix makes the google:mobile:xmpp attributes below serialize as
            // ga:service and so on.
            var authRequest = new XElement(XNamespace.Get("urn:ietf:params:xml:ns:xmpp-sasl") + "auth", new XAttribute(XNamespace.Xmlns + "ga", googNS));
            authRequest.SetAttributeValue("xmlns", "urn:ietf:params:xml:ns:xmpp-sasl");
            authRequest.SetAttributeValue("mechanism", "X-OAUTH2");
            authRequest.SetAttributeValue(googNS + "service", "chromiumsync");
            authRequest.SetAttributeValue(googNS + "client-uses-full-bind-result", "true");
            authRequest.SetAttributeValue(googNS + "allow-generated-jid", "true");
            // An empty value makes the element serialize with separate open and close tags, so
            // SetToken has a text node to replace.
            authRequest.SetValue("");
            Fragment = authRequest.ToString();
        }
        /// <summary>
        /// Sets the access token to use for this authentication request.
        /// </summary>
        /// <param name="authToken">The token to include in the request.</param>
        public void SetToken(string authToken)
        {
            // The payload is NUL, jid@server, NUL, token, then Base64-encoded as the element's
            // text.
            var authBytes = Encoding.UTF8.GetBytes(string.Format(CultureInfo.InvariantCulture, "\0{0}@{1}\0{2}", Config.XMPPJID, Config.XMPPServer, authToken));
            var base64Encoded = Convert.ToBase64String(authBytes);
            // The token replaces the element's whole value, so calling SetToken again overwrites
            // the earlier token.
            XElement xElement = XElement.Parse(Fragment);
            xElement.Value = base64Encoded;
            Fragment = xElement.ToString();
            return;
        }

    }
}
