/*
 * Turns a value into XML text and back with XmlSerializer, making a new serializer for the type on
 * each call; Deserialize reads text that Serialize wrote when given the same type argument.
 */
using System.IO;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Common
{
    /// <summary>
    /// XML serialization of the remote print records kept as text (User, Vault).
    /// </summary>
    public static class Serializer
    {
        public static string Serialize<T>(T value)
        {
            using (var writer = new StringWriter())
            {
                // The XML declaration names utf-16, because a StringWriter reports UTF-16 as its
                // encoding.
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        public static T Deserialize<T>(string serialized)
        {
            using (var reader = new StringReader(serialized))
            {
                // Text that is not XML of T's shape makes Deserialize throw an
                // InvalidOperationException.
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
