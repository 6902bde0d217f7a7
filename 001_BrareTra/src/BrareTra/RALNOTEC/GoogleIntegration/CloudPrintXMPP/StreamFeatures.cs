namespace BrareTra.RALNOTEC.GoogleIntegration.CloudPrintXMPP
{
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Represents a <see cref="XmlMessage"/> response to a <see cref="StreamHeader"/> request.
    /// </summary>
    internal class StreamFeatures : XmlMessage
    {

        /// <summary>
        /// Constructs a new instance of the <see cref="StreamFeatures"/> from existing xml data with an appropriate <see cref="StreamHeader"/>.
        /// </summary>
        /// <param name="header">The stream header.</param>
        /// <param name="source">The xml response.</param>
        public StreamFeatures(StreamHeader header, string source) : base(source)
        { }

        /// <summary>
        /// Retrieves the namespace associated with a given stream feature xml element.
        /// </summary>
        /// <param name="elementName">The xml element</param>
        public string GetNamespaceForElement(string elementName)
        {
            // Matching on the local name lets callers look up a feature without knowing its
            // namespace; the first match wins.
            var feature = XElement.Parse(Fragment).Elements().FirstOrDefault(e => e.Name.LocalName == elementName);
            // Returns null when the server did not advertise the feature.
            return feature == null ? null : feature.Name.NamespaceName;
        }
    }
}
