using System.Xml.Linq;

namespace BrareTra.RALNOTEC.GoogleIntegration.CloudPrintXMPP {
    /// <summary>
    /// Wraps a received fragment only to report its root element's name.
    /// </summary>
    class ElementResponse {
        private XDocument document;

        /// <summary>
        /// Constructs a new instance of the <see cref="ElementResponse"/> class.
        /// </summary>
        public ElementResponse(string fragment)
        {
            // Malformed XML throws here, so no instance exists for an unparseable fragment.
            document = XDocument.Parse(fragment);
        }

        /// <summary>
        /// The fully qualified name of the element.
        /// </summary>
        public string Name
        {
            // The name includes the namespace, in "{namespace}local" form when one is set.
            get { return document.Root.Name.ToString(); }
        }
    }
}
