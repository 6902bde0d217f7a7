using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace BrareTra.RALNOTEC.Models.MetaData
{
	/// <summary>
	/// The metadata file inside a job package: a list of named properties,
	/// &lt;Property Name="..." Value="..."/&gt; elements anywhere in the document.
	/// </summary>
	class MetaDataDocument
	{
		public List<MetaDataProperty> Properties { get; } = new List<MetaDataProperty>();
	}

	class MetaDataProperty
	{
		public string Name { get; set; }
		public string Value { get; set; }
	}

	/// <summary>
	/// Names of the properties the release engines read.
	/// </summary>
	static class ApplicationProperties
	{
		public const string PdlType = "PdlType";
	}

	static class Parser
	{
		public static MetaDataDocument ParseFromStream(Stream stream)
		{
			var document = new MetaDataDocument();
			document.Properties.AddRange(XDocument.Load(stream).Descendants("Property")
				.Select(p => new MetaDataProperty { Name = (string)p.Attribute("Name"), Value = (string)p.Attribute("Value") }));
			return document;
		}
	}
}
