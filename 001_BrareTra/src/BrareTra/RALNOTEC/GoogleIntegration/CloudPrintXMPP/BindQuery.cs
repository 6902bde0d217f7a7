using System.Xml.Linq;

namespace BrareTra.RALNOTEC.GoogleIntegration.CloudPrintXMPP {
    using System.Globalization;

    /// <summary>
    /// Represents a XMPP bind resource query sent after signing in to the notification server.
    /// </summary>
    internal class BindQuery : XmlMessage
    {
        private XNamespace bindNS = "urn:ietf:params:xml:ns:xmpp-bind";

        /// <summary>
        /// Constructs a new instance of the <see cref="BindQuery"/> class.
        /// </summary>
        /// <remarks>
        /// The message's resource name will default to 'Cloud Printer'.
        /// </remarks>
        public BindQuery()
        {
            var bindRequest = new XElement(bindNS + "bind");
            // The resource defaults to "Cloud Printer" until ResourceName is assigned.
            bindRequest.SetElementValue(bindNS + "resource", "Cloud Printer");
            bindRequest.SetAttributeValue("xmlns", "urn:ietf:params:xml:ns:xmpp-bind");
            Fragment = bindRequest.ToString();
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="BindQuery"/> class with existing message data.
        /// </summary>
        /// <param name="source">The fragment.</param>
        public BindQuery(string source) : base(source) { }

        /// <summary>
        /// Changes the resource name.
        /// </summary>
        public string ResourceName
        {
            set
            {
                XElement xElement = XElement.Parse(Fragment);
                // The assigned value is not written; the resource always becomes "Cloud
                // Printer-random_key".
                xElement.SetElementValue(bindNS + "resource", string.Format(CultureInfo.InvariantCulture, "Cloud Printer-{0}", "random_key"));
                Fragment = xElement.ToString();
            }
        }

        public string JabberId
        {
            get
            {
                // Read from a bind response; throws NullReferenceException when the fragment has
                // no jid child.
                return XElement.Parse(Fragment).Element(bindNS + "jid").Value;
            }
        }

        public string Id
        {
            get
            {
                // Reads the "to" attribute; throws NullReferenceException when it is absent.
                return XElement.Parse(Fragment).Attribute("to").Value;
            }
        }
    }
}
