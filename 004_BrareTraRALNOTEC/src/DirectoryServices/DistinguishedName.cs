/*
 * Parses a comma-separated string of type=value components into a map from each trimmed type to
 * its values, kept in input order. Callers check ContainsType before reading a type through the
 * indexer.
 */
using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.DirectoryServices
{
	internal class DistinguishedName
	{
		private readonly Dictionary<string, List<string>> _parts = new Dictionary<string, List<string>>();

		/// <summary>
		/// Throws KeyNotFoundException when the type was never parsed.
		/// </summary>
		public List<string> this[string type] => _parts[type];

		public bool ContainsType(string type)
		{
			return _parts.ContainsKey(type);
		}

		public DistinguishedName(string rawDistinguishedName)
		{
			string[] components = rawDistinguishedName.Split(',');
			foreach (string component in components)
			{
				if (component.Trim().Length > 0)
				{
					string[] pair = component.Split('=');
					string type = pair[0].Trim();
					// The value keeps its surrounding spaces, so "OU= Sales" stores " Sales" under
					// "OU".
					string value = pair[1];
					AddParsedComponent(type, value);
				}
			}
		}

		private void AddParsedComponent(string type, string value)
		{
			if (!_parts.ContainsKey(type))
			{
				_parts[type] = new List<string>();
			}
			_parts[type].Add(value);
		}
	}
}
