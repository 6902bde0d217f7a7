using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Reflection Based XmlSerializer
    /// 
    /// Serializes public properties of any object together with their types.
    /// Handles enums, embedded objects, generic lists and generic dictionaries.
    /// Array properties are only written for classes marked with ClassOnlyAttribute2.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class ObjectSerializer2<T>
    {
        private static readonly char ItemSeparator;
        private static readonly char TypeStart;
        private static readonly char TypeEnd;

        static ObjectSerializer2()
        {
            ItemSeparator = ',';
            TypeStart = '<';
            TypeEnd = '>';
        }

        public ObjectSerializer2()
        {
        }

        /// <summary>
        /// Serialize out to stream overload - all others boil down to this one
        /// </summary>
        /// <param name="output"></param>
        /// <param name="value"></param>
        public void Serialize(System.IO.Stream output, T value)
        {
            TextWriter writer = new StreamWriter(output);

            Serialize(writer, value);

            writer.Close();
        }

        /// <summary>
        /// Serialize out to a stream using a TextWriter provided
        /// </summary>
        /// <param name="output"></param>
        /// <param name="value"></param>
        public void Serialize(System.IO.TextWriter output, T value)
        {
            System.Xml.XmlWriter writer = new XmlTextWriter(output);

            Serialize(writer, value);

            writer.Close();
        }
        /// <summary>
        /// Serializes to string output
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public string Serialize(T value)
        {
            StringWriter writer = new StringWriter();

            this.Serialize(writer, value);

            return writer.ToString();
        }
        protected void Serialize(System.Xml.XmlWriter writer, T value)
        {
            this.WriteDocumentStart(writer);

            // Start the document
            this.SerializeObject(writer, value, "value");
        }

        /// <summary>
        /// The main object serialization routine - serializes a single object's properties to XML.
        /// 
        /// Recursively serializes all properties and their values on the object. Nested and complex types are
        /// recursively resolved through this method in the process.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="instance"></param>
        /// <param name="instanceName"></param>
        protected void SerializeObject(System.Xml.XmlWriter writer, object instance, string instanceName, Type typeOverride = null)
        {
            if (instance == null)
                return;

            Type type;
            if (typeOverride == null)
                type = instance.GetType();
            else
                type = typeOverride;

            Type targetType = instance.GetType();

            List<PropertyInfo> Properties = this.GetSerializableProperties(targetType);

            this.WriteElementStart(writer, instanceName, type);

            if (type.IsEnum)
            {
                writer.WriteString(instance.ToString());
            }
            else if (type == typeof(DateTime))
                writer.WriteString(((DateTime)instance).ToString("o"));
            else if (type == typeof(double) || type == typeof(float))
                writer.WriteString(((IFormattable)instance).ToString("R", null));
            else if (type.IsValueType || type == typeof(string))
                writer.WriteString(instance.ToString());
            else if (instance is System.Collections.IList)
            {
                int index = 0;
                foreach (object LItem in ((System.Collections.IList)instance))
                {
                    string lnaName = "item";
                    if (targetType.GetGenericArguments().Length > 0)
                        lnaName = targetType.GetGenericArguments()[0].Name;

                    this.SerializeObject(writer, LItem, lnaName + index.ToString());
                    index++;
                }
            }
            else if (instance is System.Collections.IDictionary)
            {
                int index = 0;
                foreach (System.Collections.DictionaryEntry LItem in ((System.Collections.IDictionary)instance))
                {
                    this.WriteElementStart(writer, "__key" + index.ToString(), LItem.Key.GetType());
                    writer.WriteString(LItem.Key.ToString());
                    writer.WriteEndElement();

                    if (LItem.Value == null)
                    {
                        writer.WriteStartElement(XmlConvert.EncodeName("__value" + index.ToString()));
                        writer.WriteAttributeString("__isnull", "true");
                        writer.WriteEndElement();
                    }
                    else
                    {
                        this.SerializeObject(writer, LItem.Value, "__value" + index.ToString());
                    }
                    index++;
                }
            }
            else if (type != typeof(object))
            {
                foreach (var PropertyInfo in Properties)
                {
                    if (!(this.IsArray(PropertyInfo.PropertyType)) ||
                        targetType.GetCustomAttributes(typeof(BrareTra.RALNOTEC.Common.ClassOnlyAttribute2), true).Length > 0)
                    {
                        object LValue;

                        // Run this in case the property has been made safe
                        try
                        {
                            LValue = PropertyInfo.GetValue(instance, null);
                        }
                        catch (Exception)
                        {
                            continue;
                        }

                        // *** check for null value and handle it
                        if (LValue == null)
                        {
                            writer.WriteStartElement(XmlConvert.EncodeName(PropertyInfo.Name));
                            writer.WriteAttributeString("__isnull", "true");
                            // *** Don't emit anything but the property tag
                            writer.WriteEndElement();
                        }
                        else
                        {
                            // *** Use recursion for complex types
                            this.SerializeObject(writer, LValue, PropertyInfo.Name);
                        }
                    }
                }  // end foreach
            }

            writer.WriteEndElement();
        }

        private List<PropertyInfo> GetSerializableProperties(Type type)
        {
            return type.GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();
        }

        private Type GetItemType(Type t)
        {
            if (t.IsSubclassOf(typeof(System.Array)))
                return t.GetElementType();

            Type LKeyType;
            if (t.IsGenericType && t.GetInterface("IDictionary") != null)
            {
                Type[] LTypes = t.GetGenericArguments();
                LKeyType = typeof(System.Collections.Generic.KeyValuePair<,>).MakeGenericType(LTypes);
                return LKeyType;
            }

            if (t.GetInterface("IEnumerable") != null)
            {
                return t.IsGenericType ? t.GetGenericArguments()[0] : typeof(object);
            }

            return t;
        }

        private bool IsValueType(Type t)
        {
            return t.IsValueType;
        }

        private bool IsObjectType(Type t)
        {
            return Type.GetTypeCode(t) == TypeCode.Object;
        }

        private bool IsList(Type t)
        {
            return t.GetInterface("IList") != null;
        }

        private bool IsDictionary(Type t)
        {
            return t.GetInterface("IDictionary") != null;
        }

        private bool IsArray(Type t)
        {
            return t.IsArray == true;
        }

        private void WriteDocumentStart(System.Xml.XmlWriter writer)
        {

            writer.WriteStartDocument();
            writer.WriteComment("Created " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss") + "Z, by " + Environment.UserName);
        }

        private void WriteElementStart(System.Xml.XmlWriter writer, object name, Type type)
        {
            // *** Emit the element instance name first
            writer.WriteStartElement(XmlConvert.EncodeName(name.ToString()));

            // *** Emit the type name of this element
            if (type != typeof(string))
            {
                writer.WriteAttributeString("TypeName", GetTypeName(type));
            }
        }

        public T Deserialize(System.IO.Stream input)
        {
            System.IO.TextReader reader = new StreamReader(input);

            return this.Deserialize(reader);
        }
        /// <summary>
        /// Deserializes from a plain stream into an instance of the declared type.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public T Deserialize(System.IO.TextReader input)
        {
            System.Xml.XmlTextReader reader = new XmlTextReader(input);
            reader.DtdProcessing = DtdProcessing.Prohibit;

            return this.Deserialize(reader);
        }
        /// <summary>
        /// Deserialize using an already opened XML Reader. You should use this
        /// method to pass an XmlReader that has already read the outer element 
        /// and moved to first instance element.
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public T Deserialize(System.Xml.XmlReader reader)
        {
            return (T)this.DeserializeObject(reader);
        }
        /// <summary>
        /// Deserializes using a string XML input
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public T Deserialize(String xml)
        {
            System.IO.StringReader sr = new System.IO.StringReader(xml);

            return (T)this.Deserialize(sr);
        }

        /// <summary>
        /// The main object deserialization routine. Deserializes the current element into
        /// an instance of the type named in its TypeName attribute.
        /// 
        /// All objects are recursively deserialized including creating nested and complex
        /// objects along the way.
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected object DeserializeObject(System.Xml.XmlReader reader)
        {
            return this.DeserializeObject(reader, typeof(T));
        }

        private object DeserializeObject(System.Xml.XmlReader reader, Type expectedType)
        {
            if (!reader.IsStartElement())
                return null;

            Type typeToDeserialize = typeof(string);

            Dictionary<string, string> Attributes = this.ReadAttributes(reader);

            if (Attributes.ContainsKey("__isnull"))
            {
                reader.Skip();  // bypass the entire Element
                return null;
            }

            if (this.HasTypeName(Attributes))
                typeToDeserialize = this.GetTypeFromName(Attributes["TypeName"]);

            if (typeToDeserialize == null || !expectedType.IsAssignableFrom(typeToDeserialize))
                throw new XmlException("Unexpected type for element " + reader.Name + ".");

            // BASE TYPES => Process and return the instance of this element
            if (typeToDeserialize.IsEnum)
            {
                return Enum.Parse(typeToDeserialize, reader.ReadElementString());
            }
            else if (typeToDeserialize.IsValueType || typeToDeserialize == typeof(string))
            {
                object value;

                string strValue = reader.ReadElementString();

                if (typeToDeserialize == typeof(DateTime))
                    value = DateTime.Parse(strValue, null, DateTimeStyles.RoundtripKind);
                else if (typeToDeserialize.IsValueType)
                    value = this.ConvertFromString(strValue, typeToDeserialize);
                else
                    value = strValue;

                return value;
            }
            else if (typeToDeserialize.IsArray)
            {
                System.Diagnostics.Debug.Assert(false, "Not supported");
                reader.Skip();
                return null;
            }

            // Where the declared type is object, only the types of the root's assembly or of this one are made
            if (expectedType == typeof(object) && typeToDeserialize.Assembly != typeof(T).Assembly && typeToDeserialize.Assembly != typeof(ObjectSerializer2<T>).Assembly)
                throw new XmlException("Unexpected type for element " + reader.Name + ".");

            object result = this.CreateInstance(typeToDeserialize, Attributes);

            if (reader.IsEmptyElement)
            {
                this.ReadNext(reader);
                return result;
            }

            // *** Move to the first child element
            this.ReadNext(reader);

            // CUSTOM CONTAINER TYPES
            if (result is System.Collections.IList)
            {
                Type LItemType = typeToDeserialize.IsGenericType
                    ? typeToDeserialize.GetGenericArguments()[0]
                    : typeof(object);

                // *** Read all child elements of the list
                while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                {
                    // *** Recursively deserialize the item
                    object LItem = this.DeserializeObject(reader, LItemType);

                    // *** Add the item to the collection
                    ((System.Collections.IList)result).Add(LItem);
                }
            }
            else if (result is System.Collections.IDictionary)
            {
                // *** Get the Type of the keys
                Type LKeyType;

                Type LValueType;

                if (typeToDeserialize.IsGenericType == true)
                {
                    LKeyType = typeToDeserialize.GetGenericArguments()[0];
                    LValueType = typeToDeserialize.GetGenericArguments()[1];
                }
                else
                {
                    LKeyType = typeof(string);
                    LValueType = typeof(object);
                }

                // *** Read all key and value elements of the dictionary
                while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                {
                    // *** Load the Key
                    object LKey = this.ConvertFromString(reader.ReadElementString(), LKeyType);

                    // *** Recursively deserialize the value
                    reader.MoveToContent();
                    object LItem = this.DeserializeObject(reader, LValueType);

                    // *** Add the Value
                    ((System.Collections.IDictionary)result).Add(LKey, LItem);
                }
            }
            else
            {
                // *** At this point we are dealing with an object reference.
                //     Read all the properties of the type
                while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
                {
                    PropertyInfo TProp = this.GetPropertyFixed(typeToDeserialize, XmlConvert.DecodeName(reader.Name));

                    // *** If the property is not settable skip it
                    if (TProp == null || !TProp.CanWrite)
                    {
                        reader.Skip();
                        continue;
                    }

                    // *** Get the value of the object
                    object LPropertyValue = this.DeserializeObject(reader, TProp.PropertyType);

                    // *** Set the Value on the Object
                    TProp.SetValue(result, LPropertyValue, null);
                }
            }

            reader.ReadEndElement();

            return result;
        }

        private void ReadNext(System.Xml.XmlReader reader)
        {
            reader.Read();
        }

        private void SetPropertyValue(Type type, string value, object property, object instance)
        {
            ((PropertyInfo)property).SetValue(instance, Convert.ChangeType(value, ((PropertyInfo)property).PropertyType), null);
        }

        private object CreateInstance(Type type, Dictionary<string, string> attributes)
        {
            return System.Activator.CreateInstance(type);
        }

        private object ConvertFromString(string value, Type type)
        {
            if (type.IsEnum)
                return Enum.Parse(type, value);
            if (typeof(IConvertible).IsAssignableFrom(type))
                return Convert.ChangeType(value, type);
            return TypeDescriptor.GetConverter(type).ConvertFromString(value);
        }

        /// <summary>
        /// Retrieves the name of the type so it can be written out to the TypeName attribute.
        /// Types are fully qualified and followed by the short name of their assembly.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static string GetTypeName(Type type)
        {
            string FullName = type.FullName + ", " + type.Assembly.GetName().Name;
            return FullName;
        }

        /// <summary>
        /// Retrieves the Underlying Type given a type name
        /// </summary>
        /// <param name="typeName"></param>
        /// <returns></returns>
        private Type GetTypeFromName(string typeName)
        {
            Type type = this.ResolveType(typeName);

            return type;
        }

        /// <summary>
        /// Converts an array string to a string array. Array elements are comma delimited
        /// in format of <string></string>,<string></string>
        /// </summary>
        /// <param name="Xml"></param>
        /// <returns></returns>
        private string[] ConvertXmlArrayString(string Xml)
        {
            Xml = Xml.Trim(null);
            Xml = Xml.Replace(TypeStart, ' ');
            Xml = Xml.Replace(TypeEnd.ToString() + ItemSeparator, ";");
            Xml = Xml.Replace(TypeEnd, ' ');

            string[] Items = Xml.Split(new char[] { ';' });
            return Items;
        }

        /// <summary>
        /// Extracts a .NET Type value out of an serialized XML element
        /// If a type is not found it returns typeof(string)
        /// </summary>
        /// <param name="Xml"></param>
        /// <returns></returns>
        private System.Type ExtractType(string Xml)
        {
            // String is invalid XML
            if (!(Xml.StartsWith(TypeStart.ToString())))
                return null;

            string[] Items = Xml.Split(new char[] { TypeStart, TypeEnd });

            foreach (string Item in Items)
            {
                if (Item.Length < 1)
                    continue;

                Type TType = System.Type.GetType(Item);

                if (TType != null)
                    return TType;
                else
                    return typeof(string);
            }

            return null;
        }

        private System.Collections.Generic.Dictionary<string, string> ReadAttributes(System.Xml.XmlReader reader)
        {
            Dictionary<string, string> attributes = new Dictionary<string, string>();

            if (reader.MoveToFirstAttribute())
            {
                do
                {
                    attributes[reader.Name] = reader.Value;
                } while (reader.MoveToNextAttribute());

                reader.MoveToElement();
            }

            return attributes;
        }

        private bool HasTypeName(Dictionary<string, string> attributes)
        {
            return attributes.ContainsKey("TypeName");
        }

        PropertyInfo GetPropertyFixed(Type type, string propName)
        {
            PropertyInfo prop = type.GetProperties().Where(p => p.Name == propName).FirstOrDefault();

            System.Diagnostics.Debug.Assert(prop != null, "Unable to retrieve: " + type.FullName + "." + propName);
            return prop;
        }

        private Type ResolveType(string typeName)
        {
            return System.Type.GetType(typeName);
        }
    }
}
