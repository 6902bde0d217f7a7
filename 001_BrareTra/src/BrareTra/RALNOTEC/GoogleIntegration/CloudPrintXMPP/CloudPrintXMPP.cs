/*
 * Represents XMPP stream headers and other XML messages as LINQ to XML documents. A stream header
 * is an opening tag that stays unclosed until the session ends. StreamHeader therefore parses and
 * stores it as a self-closing root element and writes it back out as a bare start tag, with EndTag
 * supplying the matching close. XmlMessage holds the shared document and a random id generator.
 */
using System;
using System.Xml.Linq;
using System.Security.Cryptography;

namespace BrareTra.RALNOTEC.GoogleIntegration.CloudPrintXMPP
{
    internal class StreamHeader : XmlMessage
    {
        XNamespace _stream = "http://etherx.jabber.org/streams";
        XNamespace _jabberServer = "jabber:client";

        public StreamHeader()
        {
            _xmlDocument = new XDocument(new XElement(_stream + "stream", new XAttribute("xmlns", _jabberServer), new XAttribute(XNamespace.Xmlns + "stream", _stream)));
        }

        public StreamHeader(string source): base()
        {
            var trimmed = source.Trim();
            // Swaps the final character, expected to be '>', for '/>' so that a lone start tag
            // parses: "<stream:stream to='x'>" becomes "<stream:stream to='x'/>". The stream
            // prefix must be declared in the source or parsing fails.
            var reader = trimmed.Remove(trimmed.Length - 1).Insert(trimmed.Length - 1, "/>");
            _xmlDocument = XDocument.Parse(reader, LoadOptions.PreserveWhitespace);
            // Both namespace declarations are ensured for serialisation, keeping any received
            // default namespace.
            _xmlDocument.Root.SetAttributeValue("xmlns", (string)_xmlDocument.Root.Attribute("xmlns") ?? _jabberServer.NamespaceName);
            _xmlDocument.Root.SetAttributeValue(XNamespace.Xmlns + "stream", _stream.NamespaceName);
        }

        public override string ToString()
        {
            var header = _xmlDocument.ToString();
            // Replacing the first '/>' with '>' reopens the root as a start tag.
            var closeTag = header.IndexOf("/>");
            if (closeTag >= 0)
                return header.Remove(closeTag, 2).Insert(closeTag, ">");
            return header;
        }

        public string From
        {
            get { return _xmlDocument.Root.Attribute("from")?.Value; }
            // Setting null removes the attribute, and the getter returns null when the attribute
            // is absent.
            set { _xmlDocument.Root.SetAttributeValue("from", value); }
        }

        public string To
        {
            get { return _xmlDocument.Root.Attribute("to")?.Value; }
            set { _xmlDocument.Root.SetAttributeValue("to", value); }
        }

        public string Id
        {
            get { return _xmlDocument.Root.Attribute("id")?.Value; }
            set { _xmlDocument.Root.SetAttributeValue("id", value); }
        }

        public override string EndTag
        {
            get { return "</stream:stream>"; }
        }
    }

    internal abstract class XmlMessage
    {
        protected XDocument _xmlDocument;
        private static readonly RandomNumberGenerator _random = RandomNumberGenerator.Create();

        public override string ToString()
        {
            return _xmlDocument.ToString();
        }

        public virtual string EndTag { get; }

        protected string GenerateId()
        {
            const string smallLetters = "abcdefghijklmnopqrstuvAXYZ983";

            var idBuilder = "";
            for (var i = 0; i < 10; i++)
            {
                var randomByte = new byte[1];
                _random.GetBytes(randomByte);
                // Each of the 10 characters comes from a random byte reduced modulo the
                // 29-character alphabet, so a byte of 200 gives index 26.
                idBuilder += smallLetters[randomByte[0] % smallLetters.Length];
            }

            return idBuilder;
        }
    }
}
