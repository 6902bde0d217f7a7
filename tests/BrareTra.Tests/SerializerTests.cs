using System.Collections.Generic;
using System.Xml;
using BrareTra.RALNOTEC.Common;
using Xunit;

namespace BrareTra.Tests
{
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
            var xml = serializer.Serialize(new SerializedSettings { Name = "floor 3", Values = new List<object> { 5, "text", new SerializedEntry { Number = 3 } } });

            var back = serializer.Deserialize(xml);
            Assert.Equal("floor 3", back.Name);
            Assert.Equal(5, back.Values[0]);
            Assert.Equal("text", back.Values[1]);
            Assert.Equal(3, ((SerializedEntry)back.Values[2]).Number);

            var foreign = xml.Replace("TypeName=\"BrareTra.Tests.SerializedEntry, BrareTra.Tests\"><Number", "TypeName=\"System.UriBuilder, System\"><Port")
                .Replace("</Number>", "</Port>");
            Assert.NotEqual(xml, foreign);
            Assert.Throws<XmlException>(() => serializer.Deserialize(foreign));
        }

    }
}
