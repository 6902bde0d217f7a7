/*
 * Checks two XML serializers that write type names into their XML and check them on reading.
 * `ObjectSerializer2` round-trips a settings object whose `List<object>` holds an int, a string
 * and a `SerializedEntry`. When the XML is edited so that one item names a type outside the test's
 * own, reading throws `XmlException`. `XmlPropertySerializer` reads `ParameterString` items nested
 * as list elements that carry a type attribute. A `StringBuilder` item in the same place makes it
 * throw `XmlException`.
 */
using System.Collections.Generic;
using System.Xml;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Reporting;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// `Values` is declared as object, so the serializer must record each item's type name to read
    /// it back as the right type.
    /// </summary>
    public class SerializedSettings
    {
        public string Name { get; set; }
        public List<object> Values { get; set; }
    }

    public class SerializedEntry
    {
        public int Number { get; set; }
    }

    public class SerializerTests
    {
        [Fact]
        public void ObjectSerializerReadsBackItsOwnTypesAndRefusesAForeignTypeWhereObjectIsDeclared()
        {
            var serializer = new ObjectSerializer2<SerializedSettings>();
            // The list mixes a boxed int, a string and a class of this assembly, so each kind of
            // item is read back by its recorded type.
            var xml = serializer.Serialize(new SerializedSettings { Name = "floor 3", Values = new List<object> { 5, "text", new SerializedEntry { Number = 3 } } });

            var back = serializer.Deserialize(xml);
            Assert.Equal("floor 3", back.Name);
            Assert.Equal(5, back.Values[0]);
            Assert.Equal("text", back.Values[1]);
            Assert.Equal(3, ((SerializedEntry)back.Values[2]).Number);

            // Both the `TypeName` attribute and the element inside it are rewritten, so the XML
            // stays well formed and still describes a plausible object of the foreign type.
            var foreign = xml.Replace("TypeName=\"BrareTra.Tests.SerializedEntry, BrareTra.Tests\"><Number", "TypeName=\"System.UriBuilder, System\"><Port")
                .Replace("</Number>", "</Port>");
            // This confirms the replacements matched; otherwise the throw below would be tested on
            // unchanged XML.
            Assert.NotEqual(xml, foreign);
            Assert.Throws<XmlException>(() => serializer.Deserialize(foreign));
        }

        [Fact]
        public void PropertySerializerReadsItsOwnTypesAsListItemsAndRefusesAForeignOne()
        {
            // This type attribute is put on each item under `AvailableValues`, which reads the
            // element as a list of objects.
            const string list = " type=\"System.Collections.Generic.List`1[[System.Object]]\"";
            var serializer = new XmlPropertySerializer<ParameterString>();

            var parameter = serializer.Deserialize("<BrareTra.RALNOTEC.Reporting.ParameterString><Value>A4</Value><AvailableValues>" +
                "<BrareTra.RALNOTEC.Reporting.ParameterString" + list + "><Value>Letter</Value></BrareTra.RALNOTEC.Reporting.ParameterString>" +
                "</AvailableValues></BrareTra.RALNOTEC.Reporting.ParameterString>");
            Assert.Equal("A4", parameter.Value);
            // `Assert.Single` also proves that exactly one item was read from `AvailableValues`.
            Assert.Equal("Letter", ((ParameterString)Assert.Single(parameter.AvailableValues)).Value);

            // Only the item's element name and content differ from the accepted XML above, so
            // refusing the foreign type is the sole cause of the exception.
            Assert.Throws<XmlException>(() => serializer.Deserialize("<BrareTra.RALNOTEC.Reporting.ParameterString><Value>A4</Value><AvailableValues>" +
                "<System.Text.StringBuilder" + list + "><Capacity>64</Capacity></System.Text.StringBuilder>" +
                "</AvailableValues></BrareTra.RALNOTEC.Reporting.ParameterString>"));
        }
    }
}
