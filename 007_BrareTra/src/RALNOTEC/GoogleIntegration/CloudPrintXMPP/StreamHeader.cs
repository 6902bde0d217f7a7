namespace BrareTra.RALNOTEC.GoogleIntegration.CloudPrintXMPP
{
    using System;
    using System.Xml.Linq;

    /// <summary>
    /// Implements the stream header thta must precede all subsequent communications in an
    /// XMPP client-to-server connection. There is no end tag so the EndTag property will
    /// throw an exception if called.
    /// </summary>
    internal class StreamHeader : XmlMessage
    {
        #region Private Members ................................................

        /// <summary>
        /// Prefix for the stream element and for the xmlns declaration that binds it; every
        /// property reads the root through this namespace, so changing it makes them return null.
        /// </summary>
        private XNamespace _streamNamespace = "http://etherx.jabber.org/streams";
        /// <summary>
        /// Written out as a plain xmlns attribute, so it does not change the namespace of the root
        /// element itself.
        /// </summary>
        private XNamespace _defaultNamespace = "jabber:client";

        #endregion Private Members .............................................

        #region Constructors ...................................................

        /// <summary>
        /// Builds the header with a fresh id, fixed "to" and version values, and no "from"
        /// attribute.
        /// </summary>
        public StreamHeader()
        {
            // The declaration gives version only, with encoding and standalone left null.
            _xmlDocument =
                new XDocument(
                    new XDeclaration("1.0", null, null),
                    new XElement(_streamNamespace + XmlMessages.StreamElementName,
                        new XAttribute(XNamespace.Xmlns + XmlMessages.StreamElementName, _streamNamespace.NamespaceName),
                            new XAttribute(XmlMessages.StreamIdAttributeName, this.GenerateId()),
                            new XAttribute(XmlMessages.StreamToAttributeName, XmlMessages.StreamToAttributeValue),
                            new XAttribute(XmlMessages.XmlDefaultNamespaceAttributeName, _defaultNamespace.NamespaceName),
                            new XAttribute(XmlMessages.StreamVersionAttributeName, XmlMessages.StreamVersionAttributeValue)));
        }

        /// <summary>
        /// Keeps the defaults from the parameterless constructor, then takes from, to and id from a
        /// received header; null or empty input leaves the defaults unchanged.
        /// </summary>
        public StreamHeader(string source) : this()
        {
            if (null != source && 0 < source.Length)
            {
                // The source must parse as a complete document, so a received opening tag must be
                // closed before it is passed in. Parse errors propagate to the caller.
                var xmlDoc = XDocument.Parse(source);
                // Throws NullReferenceException if the received header lacks any of these three
                // attributes.
                this.From = xmlDoc.Root.Attribute(XmlMessages.StreamFromElementName).Value;
                this.To = xmlDoc.Root.Attribute(XmlMessages.StreamToAttributeName).Value;
                this.Id = xmlDoc.Root.Attribute(XmlMessages.StreamIdAttributeName).Value;
                // Repeats the From setter, so "from" is written a second time with the same value.
                _xmlDocument.Element(_streamNamespace + XmlMessages.StreamElementName).SetAttributeValue(XmlMessages.StreamFromElementName, this.From);
            }
        }

        #endregion Constructors ................................................

        #region Properties .....................................................

        /// <summary>
        /// The getter throws NullReferenceException while no "from" attribute exists, which is the
        /// case after the parameterless constructor.
        /// </summary>
        public string From
        {
            get
            {
                return
                    _xmlDocument
                        .Element(_streamNamespace + XmlMessages.StreamElementName)
                            .Attribute(XmlMessages.StreamFromElementName)
                                .Value;
            }

            // Setting null removes the attribute, after which the getter throws.
            set
            {
                _xmlDocument
                    .Element(_streamNamespace + XmlMessages.StreamElementName)
                        .SetAttributeValue(XmlMessages.StreamFromElementName, value);
            }
        }

        /// <summary>
        /// Reads the attribute on the root stream element; "to" is set by both constructors.
        /// </summary>
        public string To
        {
            get
            {
                return
                    _xmlDocument
                        .Element(_streamNamespace + XmlMessages.StreamElementName)
                            .Attribute(XmlMessages.StreamToAttributeName)
                                .Value;
            }

            set
            {
                _xmlDocument
                    .Element(_streamNamespace + XmlMessages.StreamElementName)
                        .SetAttributeValue(XmlMessages.StreamToAttributeName, value);
            }
        }

        /// <summary>
        /// Holds the value from GenerateId until a parsed header overwrites it.
        /// </summary>
        public string Id
        {
            get
            {
                return
                    _xmlDocument
                        .Element(_streamNamespace + XmlMessages.StreamElementName)
                            .Attribute(XmlMessages.StreamIdAttributeName)
                                .Value;
            }

            set
            {
                _xmlDocument
                    .Element(_streamNamespace + XmlMessages.StreamElementName)
                        .SetAttributeValue(XmlMessages.StreamIdAttributeName, value);
            }
        }

        /// <summary>
        /// Throws an exception because there is no end tag for this xml element in this message type.
        /// </summary>
        public override string EndTag
        {
            get
            {
                throw new NotSupportedException("This tag element does not have an end tag.");
            }
        }

        #endregion Properties ..................................................

        #region Instance Methods ................................................

        /// <summary>
        /// The root has no child elements, so the base output ends in "/&gt;"; trimming and closing
        /// the tag leaves an open start tag that the rest of the stream continues. Any '/' or '&gt;'
        /// at the very end is removed, then a single '&gt;' is appended.
        /// </summary>
        public override string ToString()
        {
            return base
                .ToString()
                    .TrimEnd(new char[] { '/', '>' }) + ">";
        }

        #endregion Instance Methods .............................................
    }
}
