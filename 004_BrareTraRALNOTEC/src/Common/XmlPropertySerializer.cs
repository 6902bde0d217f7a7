namespace BrareTra.RALNOTEC.Common
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;
    using System.IO;
    using System.Xml.Linq;

    /// <summary>
    /// a generic XML serialization class that serializes all public properties or fields on a given type to Xml
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class XmlPropertySerializer<T>
    {
        /// <summary>
        /// default constructor
        /// </summary>
        public XmlPropertySerializer()
        { }
        /// <summary>
        /// Serializes an object to an output file
        /// </summary>
        public void Serialize(Stream output, T value)
        {
            var writer = XmlWriter.Create(output, new XmlWriterSettings
            {
                Indent = false,
                OmitXmlDeclaration = true,
                CloseOutput = true,
            });

            Serialize(writer, value);
            writer.Flush();
        }

        /// <summary>
        /// Serializes an object to a file.
        /// </summary>
        public void Serialize(TextWriter output, T value)
        {
            var writer = XmlWriter.Create(output, new XmlWriterSettings
            {
                Indent = false,
                OmitXmlDeclaration = true,
                CloseOutput = true,
            });

            Serialize(writer, value);
            writer.Flush();
        }

        /// <summary>
        /// Serializes a data object to an Xml string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public string Serialize(T value)
        {
            var sb = new StringBuilder();

            var settings = new XmlWriterSettings
            {
                Indent = false,
                OmitXmlDeclaration = true,
                CloseOutput = true,
            };

            var writer = XmlWriter.Create(sb, settings);

            Serialize(writer, value);

            writer.Flush();

            return sb.ToString();
        }

        /// <summary>
        /// Serializes to any writer
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="value"></param>  
        protected void Serialize(XmlWriter writer, T value)
        {
            var instanceName = "element";
            SerializeObject(writer, value, instanceName);
        }

        /// <summary>
        /// This method handles recursion of complex objects
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="instance"></param>
        /// <param name="instanceName"></param>
        protected void SerializeObject(XmlWriter writer, object instance, string instanceName, Type typeOverride = null)
        {
            var type = typeOverride ?? instance.GetType();

            var properties = GetProperties(type);

            writer.WriteStartElement(instanceName);
            foreach (var prop in properties)
            {
                OutputProperty(writer, instance, type, prop);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Gets a list of Properties using the Cascading Ignore rules where you can ignore properties
        /// of a class in the parent or override the value in child classes.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private List<PropertyInfo> GetProperties(Type type)
        {
            var props = new List<PropertyInfo>();

            while (type != null)
            {

                if (type.GetCustomAttributes(typeof(XmlIgnoreTypeAttribute), true).Any()) //If the class is marked with ignore, don't bother with it or it's parents.
                    return props;


                props.AddRange((from p in type.GetProperties(BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) where (p.GetCustomAttributes(typeof(XmlIgnoreAttribute), true).Length <= 0) || (p.GetCustomAttributes(typeof(XmlOverrideIgnoreAttribute), true).Length > 0) select p).ToList());

                type = type.BaseType;
            }

            return props;
        }


        /// <summary>
        /// This method handles the actual property parsing to Xml
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="instance"></param>
        /// <param name="type"></param>
        /// <param name="prop"></param>
        private void OutputProperty(XmlWriter writer, object instance, Type type, PropertyInfo prop)
        {
            var value = prop.GetValue(instance, null);

            if (value == null)
                return;

            var objectType = prop.PropertyType;
            var objectCode = Type.GetTypeCode(objectType);

            if (objectType.IsPrimitive || objectType.IsEnum || objectCode == TypeCode.String || objectCode == TypeCode.Decimal ||
                objectType == typeof(Guid))
            {
                // String, Decimal, and primitives (all the basic types like in, double, boolean, char)
                // are called with ToString
                writer.WriteStartElement(prop.Name);
                writer.WriteValue(value.ToString());
                writer.WriteEndElement();
            }
            else if (objectCode == TypeCode.DateTime)
            {
                var dt = (DateTime)value;

                writer.WriteStartElement(prop.Name);

                writer.WriteValue(dt.ToString("o"));

                writer.WriteEndElement();
            }
            else if (objectType.IsClass || objectType.IsValueType)
            {
                if (objectType.IsValueType && objectType.IsGenericType)
                {
                    var underlyingType = objectType.GetGenericArguments()[0];

                    if (underlyingType.IsPrimitive || Type.GetTypeCode(underlyingType) == TypeCode.String || Type.GetTypeCode(underlyingType) == TypeCode.Decimal ||
                        underlyingType == typeof(Guid))
                    {
                        // String, Decimal, and primitives (all the basic types like in, double, boolean, char)
                        // are called with ToString
                        writer.WriteStartElement(prop.Name);
                        writer.WriteValue(value.ToString());
                        writer.WriteEndElement();
                    }
                    else if (underlyingType == typeof(DateTime))
                    {
                        writer.WriteStartElement(prop.Name);
                        writer.WriteValue(((DateTime)value).ToString("o"));
                        writer.WriteEndElement();

                    }
                }
                else
                {
                    if (value is IEnumerable)
                    {
                        var enumerable = value as IEnumerable;

                        foreach (var item in enumerable)
                        {
                            SerializeObject(writer, item, item.GetType().Name);
                        }
                    }
                    else
                        SerializeObject(writer, value, prop.Name, objectType);
                }
            }

        }





        #region Deserialization

        /// <summary>
        /// Deserializes XML from a file and returns an object of type T. 
        /// </summary>       
        public T Deserialize(Stream input)
        {
            var doc = XDocument.Load(input);

            var reader = doc.CreateReader();

            reader.Read();
            var result = (T)DeserializeObject(reader, typeof(T));
            return result;
        }


        /// <summary>
        /// Deserializes XML from a file and returns an object of type T. 
        /// </summary>   
        public T Deserialize(TextReader input)
        {
            var doc = XDocument.Load(input);
            return Deserialize(doc.CreateReader());
        }

        /// <summary>
        /// Deserializes an Xml from a Reader and returns an object of type T.
        /// </summary>
        public T Deserialize(XmlReader reader)
        {
            reader.Read();

            var result = (T)DeserializeObject(reader, typeof(T));
            return result;
        }

        /// <summary>
        /// Deserializes XML from a string and returns an object of type T. 
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public T Deserialize(string xml)
        {
            var reader = XmlReader.Create(new StringReader(xml));
            return Deserialize(reader);
        }

        /// <summary>
        /// Deserializes the object at the current element of the reader.
        /// </summary> 
        protected object DeserializeObject(XmlReader reader)
        {
            return DeserializeObject(reader, typeof(object));
        }

        /// <summary>
        /// Handles recursion of a child object. It gets called from the 
        /// public DeSerializeObject methods and recurses into itself for
        /// every child object created. The type named by the element must
        /// be assignable to the expected type; where that is object, it must
        /// be one of this library's own types.
        /// </summary> 
        private object DeserializeObject(XmlReader reader, Type expectedType)
        {
            var result = GetTypeFromQualifiedName(reader.Name);

            if (result == null || !expectedType.IsAssignableFrom(result)
                || expectedType == typeof(object) && result.Assembly != typeof(XmlPropertySerializer<T>).Assembly)
                throw new XmlException(string.Format("Type '{0}' is not valid for '{1}'.", reader.Name, expectedType.FullName));

            var resultInstance = Activator.CreateInstance(result);

            var isEmpty = reader.IsEmptyElement;
            reader.Read();
            if (isEmpty)
                return resultInstance;

            while (!reader.EOF)
            {

                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    reader.Read(); //Pass it
                    break;
                }


                var propInfo = GetProperty(result, reader.Name);

                if (propInfo == null)
                {
                    reader.Skip();
                    continue;
                }

                // ProcessProperty reads the value and automatically 
                // advances the current node position in the reader.
                ProcessProperty(reader, propInfo, result, resultInstance);

            } //While 


            return resultInstance;
        }

        /// <summary>
        /// Checks to see if an Xml node has a 'type' attribute (PA7Class="type") and returns it
        /// if available or an empty string if not.</summary>               
        /// <param name="nodeName"></param>
        /// <param name="reader"></param>
        /// <returns>
        /// <string>sNode="test" (returns)_</string></returns>
        private string GetTypeAttribute(string nodeName, XmlReader reader)
        {
            if (reader.HasAttributes)
            {
                return reader.GetAttribute(0);
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Processes a single property on an object and loads it with the value passed. The value
        /// is passed from  the reader.
        /// </summary>       
        private void ProcessProperty(XmlReader reader, PropertyInfo propInfo, Type t, object resultInstance)
        {

            var propertyType = propInfo.PropertyType;
            var propertyTypeCode = Type.GetTypeCode(propertyType);
            var nodeName = reader.Name;

            reader.Read();
            ////  Handle child elements of complex types not of this class

            if (propertyType.IsPrimitive || propertyTypeCode == TypeCode.String ||
                propertyTypeCode == TypeCode.Decimal || propertyType == typeof(Guid))
            {
                if (reader.Value != null)
                {
                    ProcessPrimitiveType(resultInstance, propertyType, propInfo, reader.Value);
                }

                if (reader.NodeType != XmlNodeType.EndElement)
                    reader.Read();
                reader.Read();
            }
            else if (propertyTypeCode == TypeCode.DateTime)
            {
                var dt = XmlConvert.ToDateTime(reader.Value, XmlDateTimeSerializationMode.Local);
                ProcessDateTime(resultInstance, propInfo, dt);
            }
            else if (propertyType.IsEnum)
            {
                var pValue = Enum.Parse(propertyType, reader.Value);
                propInfo.SetValue(resultInstance, pValue, null);

                reader.Read();
            }
            else
            {

                if (propertyType.IsValueType && propertyType.IsGenericType)
                {
                    var underlyingType = propertyType.GetGenericArguments()[0];

                    if (underlyingType.Name == "Nullable`1")
                    {
                        underlyingType = GetTypeFromQualifiedName(reader.Name);
                    }

                    if (reader.Value != null)
                    {

                        if (underlyingType.IsPrimitive || underlyingType == typeof(string) && reader.Value.Length > 0)
                        {
                            ProcessPrimitiveType(resultInstance, underlyingType, propInfo, reader.Value);
                        }
                        else if (underlyingType == typeof(DateTime))
                        {
                            DateTime dt = XmlConvert.ToDateTime(reader.Value, XmlDateTimeSerializationMode.Local);
                            ProcessDateTime(resultInstance, propInfo, dt);
                        }
                        else if (underlyingType == typeof(Guid))
                        {
                            Guid parsedGuid;
                            if (reader.Value == "")
                                ProcessDateTime(resultInstance, propInfo, Guid.Empty);
                            else if (Guid.TryParse(reader.Value, out parsedGuid))
                                ProcessDateTime(resultInstance, propInfo, parsedGuid);
                        }

                    }

                }
                else if (propertyType != null && (propertyType.IsClass || propertyType.IsValueType))
                {



                    var attribType = GetTypeAttribute(nodeName, reader);
                    Type xType;

                    if (!String.IsNullOrEmpty(attribType))
                    {
                        xType = GetTypeFromQualifiedName(attribType);
                    }
                    else
                    {
                        xType = GetTypeFromQualifiedName(reader.Name);
                    }


                    if (xType == typeof(void) && reader.ReadState == ReadState.Interactive && reader.NodeType == XmlNodeType.EndElement && propertyType.GetInterface("IList") != null)
                    {
                        var list = (IList)resultInstance;
                        propInfo.SetValue(resultInstance, list, null);
                        reader.Read();
                        return;
                    }

                    if (xType == typeof(DateTime))
                    {
                        DateTime dt = XmlConvert.ToDateTime(reader.Value, XmlDateTimeSerializationMode.Local);
                        ProcessDateTime(resultInstance, propInfo, dt);
                        return;
                    }

                    if (xType == typeof(Guid))
                    {
                        ProcessDateTime(resultInstance, propInfo, Guid.Parse(reader.Value));
                        return;
                    }

                    if (xType == null || !propertyType.IsAssignableFrom(xType))
                        throw new XmlException(string.Format("Type is not valid for property '{0}'.", propInfo.Name));

                    var iType = xType.GetInterface("IEnumerable");
                    if (iType != null)
                    {
                        var itemType = GetItemType(xType);
                        var list = (IList)Activator.CreateInstance(xType.IsArray ? typeof(List<>).MakeGenericType(itemType) : xType);

                        while (reader.LocalName != propInfo.Name)
                        {
                            var listItem = DeserializeObject(reader, itemType);
                            list.Add(listItem);
                        }

                        if (xType.IsArray)
                        {
                            var array = Array.CreateInstance(itemType, list.Count);
                            list.CopyTo(array, 0);
                            list = array;
                        }

                        propInfo.SetValue(resultInstance, list, null);

                        reader.Read(); //PT-110

                    }
                    else
                    {
                        var boundProperty = DeserializeObject(reader, propertyType);
                        propInfo.SetValue(resultInstance, boundProperty, null);
                    }


                }
            }
        }


        /// <summary>        
        /// Processes a primitive type value from Xml and sets a property
        /// on an object with the converted value.
        /// </summary>
        /// <param name="resultInstance"></param>
        /// <param name="propType"></param>
        /// <param name="propInfo"></param>
        /// <param name="strValue"></param>
        private void ProcessPrimitiveType(object resultInstance, Type propType, PropertyInfo propInfo, string strValue)
        {
            var tc = Type.GetTypeCode(propType);
            if (tc == TypeCode.String)
            {
                propInfo.SetValue(resultInstance, strValue, null);
                return;
            }

            if (tc == TypeCode.Boolean)
            {
                var val = strValue == "1" || strValue.ToLower() == "true";
                propInfo.SetValue(resultInstance, val, null);
                return;
            }

            if (propType == typeof(Guid))
            {
                propInfo.SetValue(resultInstance, Guid.Parse(strValue), null);
                return;
            }

            if (tc == TypeCode.Char || tc == TypeCode.Single || tc == TypeCode.Double)
            {
                propInfo.SetValue(resultInstance, Convert.ChangeType(strValue, propType), null);
                return;
            }

            var decValue = decimal.Parse(strValue);

            switch (tc)
            {
                case TypeCode.Byte:
                    propInfo.SetValue(resultInstance, Convert.ToByte(decValue), null);
                    break;
                case TypeCode.SByte:
                    propInfo.SetValue(resultInstance, Convert.ToSByte(decValue), null);
                    break;
                case TypeCode.Int16:
                    propInfo.SetValue(resultInstance, Convert.ToInt16(decValue), null);
                    break;
                case TypeCode.Int32:
                    propInfo.SetValue(resultInstance, Convert.ToInt32(decValue), null);
                    break;
                case TypeCode.Int64:
                    propInfo.SetValue(resultInstance, Convert.ToInt64(decValue), null);
                    break;
                case TypeCode.UInt16:
                    propInfo.SetValue(resultInstance, Convert.ToUInt16(decValue), null);
                    break;
                case TypeCode.UInt32:
                    propInfo.SetValue(resultInstance, Convert.ToUInt32(decValue), null);
                    break;
                case TypeCode.UInt64:
                    propInfo.SetValue(resultInstance, Convert.ToUInt64(decValue), null);
                    break;
                case TypeCode.Single:
                    propInfo.SetValue(resultInstance, Convert.ToSingle(decValue), null);
                    break;
                case TypeCode.Double:
                    propInfo.SetValue(resultInstance, Convert.ToDouble(decValue), null);
                    break;
                case TypeCode.Decimal:
                    propInfo.SetValue(resultInstance, decValue, null);
                    break;

                default:
                    propInfo.SetValue(resultInstance, null, null);
                    break;

            }
        }


        /// <summary>        
        /// Takes an already converted value of an XML element and assigns it to the
        /// property on the parent
        /// </summary>
        private void ProcessDateTime(object resultInstance, PropertyInfo propInfo, object value)
        {
            propInfo.SetValue(resultInstance, value, null);
        }

        /// <summary>
        /// Returns the full name of the type.
        /// </summary>
        /// <returns></returns>
        private static string GetNameForType(Type type)
        {
            return type.FullName;
        }

        /// <summary>        
        ///  Returns the Type from a fully qualified .Net object name.
        /// </summary>      
        private Type GetTypeFromQualifiedName(string qualifiedName)
        {
            var typeName = GetNameForType(qualifiedName)[0];

            var result = Type.GetType(qualifiedName);
            if (result == null)
                result = Type.GetType(typeName);


            return result;
        }

        /// <summary>      
        /// '  Returns the object name from a Qualified .Net type name
        /// </summary>        
        private string[] GetNameForType(string qualifiedType)
        {
            return qualifiedType.Split(',');
        }

        /// <summary>        
        ///  Returns a dictionary with all the attributes that are assigned to a node.
        /// </summary>        
        private Dictionary<string, string> GetAttributes(XmlReader reader)
        {
            var Attribs = new Dictionary<string, string>();

            if (reader.HasAttributes)
            {
                for (var i = 0; i < reader.AttributeCount; i++)
                {
                    reader.MoveToAttribute(i);
                    Attribs.Add(reader.Name, reader.Value);
                }
            }

            return Attribs;
        }


        /// <summary>        
        /// Returns a Generic Dictionary list of objects from an
        /// Xml object with the main element root of Array.
        /// 
        /// This overload handles arrays of primitive (string, int)
        /// objects.
        /// </summary>
        /// <remarks>
        /// This method exists to facilitate decreased rendering
        /// time in order to group the List rendering inside of a single
        /// element as opposed to nested elements of each list item
        /// </remarks> 
        private bool IsSingleElementList(Dictionary<string, string> attributes)
        {
            if (attributes.Count < 1)
                return false;

            string val;

            if (!attributes.TryGetValue("{http://www.w3.org/2001/XMLSchema-instance}type", out val))
                return false;

            if (val.StartsWith("ArrayOf"))
                return true;

            return false;
        }

        /// <summary>
        /// Returns the item type of a generic enumerable type, or object if it has none.
        /// </summary>
        private static Type GetItemType(Type listType)
        {
            var enumerable = listType.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable != null ? enumerable.GetGenericArguments()[0] : typeof(object);
        }

        /// <summary>
        /// Returns the public instance property of a type with the given name.
        /// </summary>
        private PropertyInfo GetProperty(Type type, string propertyName)
        {
            return type.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
        }
        #endregion


        static XmlPropertySerializer()
        {
            CommaSeparator = ',';
            OpenBracket = '<';
            CloseBracket = '>';
        }

        private static readonly char CommaSeparator;
        private static readonly char OpenBracket;
        private static readonly char CloseBracket;
    }
}
