/*
 * Converts instances of T to and from XML text. One static XmlSerializer is shared by each closed
 * generic type, so it is built once per T instead of once per call.
 */
using System.Xml.Serialization;
using System.IO;

namespace BrareTra.RALNOTEC.Common
{
    public class GenericSerializer<T> where T : class, new()
    {
        /// <summary>
        /// XmlSerializer that holds serializer info for faster deserialization
        /// </summary>
        static XmlSerializer serializer = new XmlSerializer(typeof(T));

        /// <summary>
        /// Deserializes an object string into a typed instance
        /// </summary>
        /// <param name="xml">Serialized object to deserialize</param>
        /// <returns>The deserialized instance, or a new instance if the string is empty.</returns>            
        public T FromXml(string xml)
        {
            // Null or empty input yields a default-constructed instance, which is why T carries
            // the new() constraint.
            if (string.IsNullOrEmpty(xml))
                return new T();

            T instance = null;
            TextReader reader = null;
            try
            {
                reader = new StringReader(xml);
                // Malformed XML or a root element that does not match makes Deserialize throw. The
                // exception reaches the caller after the finally block has closed the reader.
                instance = (T)serializer.Deserialize(reader);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return instance;
        }

        /// <summary>
        /// Converts Entity object to XML string
        /// </summary>
        /// <param name="toSerialize">Object to serialize</param>
        /// <returns>The serialized XML string.</returns>
        public string ToXml(T toSerialize)
        {
            string xml = string.Empty;
            StringWriter writer = null;
            try
            {
                writer = new StringWriter();
                serializer.Serialize(writer, toSerialize);
                // StringWriter reports UTF-16 as its encoding, so the XML declaration in the
                // returned text names utf-16.
                xml = writer.ToString();
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }

            return xml;
        }

    }
}
