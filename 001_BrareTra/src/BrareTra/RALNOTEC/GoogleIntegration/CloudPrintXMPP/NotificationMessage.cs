using System.Xml.Linq;

namespace BrareTra.RALNOTEC.GoogleIntegration.CloudPrintXMPP
{
    using System;

    /// <summary>
    /// Represents a message sent from the Cloud Print server to the notification server 'client'
    /// regarding a printer that an interested party has connected to or subscribed for updates from.
    /// </summary>
    internal class NotificationMessage : XmlMessage
    {
        private XNamespace nameSpace = "google:push";

        /// <summary>
        /// Constructs a new instance of the <see cref="NotificationMessage"/> class with existing message data.
        /// </summary>
        /// <param name="source">The XML data.</param>
        public NotificationMessage(string source) : base(source)
        {
            // Anything other than a google:push message root is rejected up front, so PrinterId
            // can rely on this root.
            if (XElement.Parse(source).Name != nameSpace + "message")
            {
                throw new ArgumentException("Not a message.");
            }
        }

        /// <summary>
        /// Gets the printer id from the message fragment.
        /// </summary>
        public string PrinterId
        {
            get
            {
                // Every step of data/update/printer is in google:push; a missing element or id
                // attribute throws NullReferenceException.
                return XElement.Parse(Fragment).Element(nameSpace + "data").Element(nameSpace +"update").Element(nameSpace+ "printer").Attribute("id").Value;
            }
        }
    }
}
