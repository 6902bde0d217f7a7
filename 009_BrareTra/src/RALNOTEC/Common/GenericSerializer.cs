using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// This class is used to serialize generic custom classes from BrareTra 7's core libraries.
    /// All stored data in the database flows through this class.
    /// </summary>
    public class GenericSerializer<T> where T : class, new()
    {
        /// <summary>
        /// Loads an object from XML that has been serialized by the SerializeXml method.
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public T FromXml(System.String xml)
        {
            #region Code Contracts
            // Rejects null or empty XML before any parsing is attempted.
            Contract.RequiresNotNullOrEmpty(xml, nameof(xml));
            Contract.Ensures(typeof(T) is object, @"The output from this method must be null or a .NET object.");
            #endregion

            // DTDs are prohibited and no resolver is set, so external entities in the stored XML
            // are not fetched. A failure inside TryCatch.Run leaves the result as a non-T or null,
            // and the as cast then returns null.
            object result = TryCatch.Run(() => new XmlSerializer(typeof(T)).Deserialize(XmlReader.Create(new StringReader(xml), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null })));

            return result as T;
        }
        #region Methods
        /// <summary>
        /// Serializes an object to an XmlDocument.
        /// </summary>
        /// <param name="toSerialize">You must supply the serializer with an instance of an object.
        /// Classes that will be serialized generically should be marked with the Serializable attribute or be fields.</param>
        public string ToXml(T toSerialize)
        {
            #region Code Contracts
            Contract.RequiresNotNull(toSerialize, nameof(toSerialize));
            Contract.Ensures(typeof(T) is string, @"The output from this method must be a string.");
            #endregion

            var writer = new StringWriter();

           // The writer lives outside the lambda; if serialization fails, the as cast yields null
           // rather than partial text.
           return TryCatch.Run(() => { new XmlSerializer(typeof(T)).Serialize(writer, toSerialize); return writer.ToString(); }) as String;
        }
        #endregion
    }
}
