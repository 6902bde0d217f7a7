/*
 * Generic XML serializer for values of type T, split into a serialization path and a
 * deserialization path. Public Serialize overloads take a Stream or TextWriter, or return a
 * string; protected overloads take an XmlWriter, or an instance with an element name and an
 * optional type override. Deserialize overloads read from a Stream, TextReader, XmlReader or
 * string, alongside a protected DeserializeObject. Private helpers classify types, set members,
 * and build or parse type keys. The class holds only static char constants and no instance state,
 * and as written each body either does nothing or returns a fixed null, default(T) or true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace BrareTra.Common
{
    internal class XmlPropertySerializer<T>
    {
        /// <summary>
        /// Static fields in a generic class exist once per closed type, so
        /// XmlPropertySerializer&lt;int&gt; and XmlPropertySerializer&lt;string&gt; each hold their
        /// own copy of these characters.
        /// </summary>
        private static readonly char GenericArgumentSeparator = ',';

        private static readonly char GenericArgumentsStart = '<';

        private static readonly char GenericArgumentsEnd = '>';

        #region Serialization Functions

        /// <summary>
        /// The constructor takes no arguments and sets no state, so one instance can be reused for
        /// many calls.
        /// </summary>
        public XmlPropertySerializer() { }

        public void Serialize(Stream output, T value)
        {
        }

        public void Serialize(TextWriter output, T value)
        {
        }

        public string Serialize(T value)
        {
            return null;
        }

        /// <summary>
        /// Being protected, this overload lets derived classes supply an XmlWriter configured their
        /// own way.
        /// </summary>
        protected void Serialize(XmlWriter writer, T value)
        {
        }


        /// <summary>
        /// typeOverride defaults to null when the caller omits it.
        /// </summary>
        protected void SerializeObject(XmlWriter writer, object instance, string instanceName, Type typeOverride = null)
        {
        }

        private List<PropertyInfo> GetPublicProperties(Type type)
        {
            return null;
        }

        private Type GetPropertyType(Type type)
        {
            return null;
        }

        private bool IsContainerType(Type type)
        {
            return true;
        }

        private bool IsEncodedByDefault(Type type)
        {
            return true;
        }

        private bool IsAssociativeArrayType(Type type)
        {
            return true;
        }

        private bool IsPrimitiveType(Type type)
        {
            return true;
        }

        private bool IsValueType(Type type)
        {
            return true;
        }

        private bool IsNullableType(Type type)
        {
            return true;
        }

        private void WriteAttributes(XmlWriter writer)
        {
        }

        private void WritePrimitives(XmlWriter writer, object instance, Type type)
        {
        }
        #endregion

        #region Deserialization Functions

        public T Deserialize(Stream input)
        {
            // default(T) is null when T is a reference type and the zero value when T is a value
            // type, for example 0 for int.
            return default(T);
        }

        public T Deserialize(TextReader input)
        {
            return default(T);
        }

        public T Deserialize(XmlReader reader)
        {
            return default(T);
        }

        public T Deserialize(string xml)
        {
            return default(T);
        }

        protected object DeserializeObject(XmlReader reader)
        {
            return null;
        }

        private void ReadAttributes(XmlReader reader)
        {
        }

        private void SetValue(Type type, string propName, object instance, object value)
        {
        }

        private void SetField(int fieldId, object instance, object value)
        {
        }

        private void SetProp(int propId, object instance, object value)
        {
        }

        private void SetProperty(object instance, object value)
        {
        }

        private object ReadElement(Type type, Dictionary<string, string> attributes)
        {
            return null;
        }

        private static string GetTypeKey(Type type)
        {
            return null;
        }

        private Type GetTypeFromName(string key)
        {
            return null;
        }

        private string[] GetGenericKeys(string genericKey)
        {
            return null;
        }

        private Type GetTypeFromKey(string typeKey)
        {
            return null;
        }

        private Dictionary<string, string> GetAttributes(XmlReader nodeReader)
        {
            return null;
        }

        private bool HasValue(Dictionary<string, string> attributes)
        {
            return true;
        }

        private PropertyInfo FindProp(Type type, string name)
        {
            return null;
        }

        private Type ResolveType(string typeName)
        {
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Can be applied once per class or property, and derived classes and overriding properties
    /// inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property,
            AllowMultiple = false, Inherited = true)]
    internal class XmlOverrideIgnoreAttribute : Attribute { }

    /// <summary>
    /// Can be applied only to classes, at most once each, and derived classes inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class,
        AllowMultiple = false, Inherited = true)]
    internal class XmlIgnoreTypeAttribute : Attribute { }
}
