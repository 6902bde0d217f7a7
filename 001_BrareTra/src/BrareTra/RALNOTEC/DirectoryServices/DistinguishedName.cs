/*
 * Splits a distinguished name into a map from attribute type to its values, so "CN=a,OU=x+OU=y"
 * gives CN to [a] and OU to [x, y]. The constructor runs Parse once over the whole string, and
 * Parse fills the components dictionary segment by segment. The indexer and ContainsType then only
 * read that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.DirectoryServices
{
	internal class DistinguishedName
	{
		/// <summary>
		/// Keys are upper-cased, trimmed types and lookups compare them exactly, so callers must
		/// pass the type in upper case; each list keeps its values in input order, duplicates
		/// included.
		/// </summary>
		private readonly Dictionary<string, List<string>> components;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DistinguishedName(string rawDistinguishedName)
		{
			// An exception ends parsing but keeps the pairs already added; an empty segment as in
			// "CN=a,,OU=b" raises one, and so does a leading segment with no '=', which has no
			// type to file under.
			try
			{
				this.components = new Dictionary<string, List<string>>();
				this.Parse(rawDistinguishedName, null);
			}
			catch
			{
			}
		}

		public List<string> this[string type]
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				List<string> result = default(List<string>);
				// Gives null, not an empty list, for a type that is absent.
				this.components.TryGetValue(type, out result);
				return result;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ContainsType(string type)
		{
			return this.components.ContainsKey(type);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Parse(string remaining, string previousType)
		{
			int index = default(int);
			int nextStart = default(int);
			int lastIndex = default(int);
			char lastChar = default(char);
			while (true)
			{
				index = 0;
				while (index < remaining.Length)
				{
					// A backslash skips the next character, so in "CN=a\,b" the comma stays inside
					// the segment, and the stored value keeps the backslash as "a\,b".
					if (remaining[index] == '\\')
					{
						index++;
					}
					else if (remaining[index] == '+' || remaining[index] == ',')
					{
						break;
					}
					index++;
				}
				List<string> list;
				nextStart = index + 1;
				// lastIndex is the first '=' inside the segment; without one it is the character
				// just before the separator, or the final character when no separator was found.
				lastIndex = remaining.IndexOf('=', 0, index);
				lastIndex = ((lastIndex >= 0) ? lastIndex : (index - 1));
				string type;
				string value;
				if ((lastChar = remaining[lastIndex]) != ',')
				{
					if (lastChar == '=')
					{
						// Only the type is trimmed: "CN= a" stores the value " a" with its leading
						// space.
						type = remaining.Substring(0, lastIndex).ToUpper().Trim();
						value = remaining.Substring(lastIndex + 1, index - lastIndex - 1);
						NormalizeSid(type);
					}
					else
					{
						// A segment with no '=' joins the previous type, so "OU=y,z" gives OU [y,
						// z].
						type = previousType;
						value = remaining.Substring(0, lastIndex + 1);
					}
				}
				else
				{
					type = previousType;
					value = remaining.Substring(0, lastIndex + 1);
				}
				list = default(List<string>);
				if (!this.components.TryGetValue(type, out list))
				{
					list = new List<string>();
					this.components.Add(type, list);
				}
				list.Add(value);
				// A trailing separator ends the loop here, so "CN=a," adds no empty value.
				if (nextStart >= remaining.Length)
				{
					break;
				}
				remaining = remaining.Substring(nextStart, remaining.Length - nextStart);
				previousType = type;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void NormalizeSid(string value)
		{
			if (value == null)
			{
				return;
			}
			if (value.Length > 5 && value.StartsWith("s-1-", StringComparison.OrdinalIgnoreCase))
			{
				while (value != null && (value.TrimEnd().EndsWith("-") || value.TrimEnd().EndsWith(" ")))
				{
					value = ((!(value == null)) ? value.Substring(0, value.Length - 1) : null);
				}
				value = value.ToUpper();
			}
		}
	}
}
