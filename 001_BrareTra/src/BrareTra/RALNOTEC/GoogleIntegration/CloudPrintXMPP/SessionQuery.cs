using System.Xml.Linq;

namespace BrareTra.RALNOTEC.GoogleIntegration.CloudPrintXMPP {

    /// <summary>
    /// Represents an XMPP session query, used to bind a session to a given bind request..
    /// </summary>
    internal class SessionQuery : XmlMessage
    {
        /// <summary>
        /// Namespace required on the session element by the session-establishment step.
        /// </summary>
        private XNamespace sessionNS = "urn:ietf:params:xml:ns:xmpp-session";

        /// <summary>
        /// Creates a new instance of the <see cref="SessionQuery"/> class.
        /// </summary>
        public SessionQuery()
        {
            // Built fresh for each session setup; the element carries no content, only its
            // namespace.
            var sessionRequest = new XElement(sessionNS + "session");
            // Written out explicitly as well, matching the element's own namespace, so the
            // serialized fragment declares it.
            sessionRequest.SetAttributeValue("xmlns", "urn:ietf:params:xml:ns:xmpp-session");
            Fragment = sessionRequest.ToString();
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="SessionQuery"/> class with existing message data.
        /// </summary>
        /// <param name="source">The fragment</param>
        public SessionQuery(string source) : base(source)
        {
        }
    }
}
