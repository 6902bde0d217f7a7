/*
 * Gives derived classes one helper that turns any object into an XML string with XmlSerializer,
 * written as a bare fragment with no XML declaration, no indenting and no namespace declarations.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.LexmarkRegistration.Models
{
    public class BaseGroup
    {
        protected string DoSerialize(object obj)
        {
            var ns = new XmlSerializerNamespaces();
            // Add an empty namespace and empty value
            ns.Add("", "");
            var xws = new System.Xml.XmlWriterSettings();
            xws.OmitXmlDeclaration = true;
            xws.ConformanceLevel = System.Xml.ConformanceLevel.Fragment;
            xws.Indent = false;
            var sb = new StringBuilder();
            using (TextWriter writer = new StringWriter(sb))
            {
                using (var wtr = System.Xml.XmlWriter.Create(writer, xws))
                {
                    new XmlSerializer(obj.GetType()).Serialize(wtr, obj, ns);
                }
            }
            // Read only after both using blocks close, so the XmlWriter has flushed all its output
            // into sb.
            return sb.ToString();

        }
    }
}
