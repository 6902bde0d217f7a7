using System.Xml.Linq;

namespace BrareTra.RALNOTEC.GoogleIntegration.CloudPrintXMPP {
    /// <summary>
    /// Represents a message sent to Google Cloud Print servers over an open XMPP channel containing a query to 
    /// subscribe to changes to a printer.
    /// </summary>
    internal class SubscribeQuery : XmlMessage
    {
        XNamespace pubsubNs = "http://jabber.org/protocol/pubsub";

        /// <summary>
        /// Constructs a new instance of the <see cref="SubscribeQuery"/> class.
        /// </summary>
        public SubscribeQuery() : base() {}

        /// <summary>
        /// Constructs a new instance of the <see cref="SubscribeQuery"/> class with existing message data.
        /// </summary>
        public SubscribeQuery(string source) : base(source) {}

        /// <summary>
        /// Sets the message's destination field to the id of the party the message is intended for.
        /// </summary>
        public string To
        {
            set
            {
                // Fragment must already hold a pubsub/subscribe element, or the next lines throw
                // NullReferenceException.
                var element = XElement.Parse(Fragment);
                element.SetAttributeValue("to", value);
                // The subscribe node is set to the same value as the destination.
                element.Element(pubsubNs + "pubsub").Element(pubsubNs + "subscribe").SetAttributeValue("node", value);
                Fragment = element.ToString();
            }
        }

        /// <summary>
        /// Gets the subscription message type.
        /// </summary>
        public string Type
        {
            get
            {
                // Throws NullReferenceException when the fragment has no type attribute.
                return XElement.Parse(Fragment).Attribute("type").Value;
            }
        }
    }
}
