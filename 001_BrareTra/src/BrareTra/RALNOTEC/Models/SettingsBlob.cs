/*
 * Base for settings objects kept as XML: ToXml writes the instance with an XmlSerializer for T,
 * FromXml reads one back, and Copy chains the two to build a separate instance.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Models
{
    public abstract class SettingsBlob<T> : ISettingsBlob<T>, IModelValidate where T : class, new()
    {
        static readonly Regex xvRegex = new Regex(@"<xmlversion>(\d+)*<\/xmlversion>");

		public int XmlVersion { get; set; }

		public virtual T FromXml(string xml)
        {
			// Null or empty XML gives a new T with default values instead of a parse error.
			if (string.IsNullOrEmpty(xml))
				return new T();

			XmlSerializer serializer = new XmlSerializer(typeof(T));
			// With DTDs prohibited and no resolver, any DOCTYPE makes the reader throw and no
			// external entity is fetched.
			XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
			using (StringReader stringReader = new StringReader(xml))
			using (XmlReader reader = XmlReader.Create(stringReader, settings))
			{
				return (T)serializer.Deserialize(reader);
			}
        }

        public virtual string ToXml()
        {
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			using (StringWriter writer = new StringWriter())
			{
				serializer.Serialize(writer, this);
				return writer.ToString();
			}
        }

		public virtual ValidateResult Validate()
		{
			ValidateResult result = new ValidateResult();

			return result;
		}

		public T Copy()
		{
			// Only the members the serializer writes carry over into the copy.
			return FromXml(ToXml());
		}

		public virtual  bool XmlForceUpdate { get { return true; } }

	}
}
