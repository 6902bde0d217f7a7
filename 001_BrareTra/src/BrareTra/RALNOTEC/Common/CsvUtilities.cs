using System;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.Common {
	/// <summary>
	/// Static CSV reading and conversion helpers; the class is abstract only so that it is never
	/// instantiated.
	/// </summary>
	internal abstract class CsvUtilities {
		///	<summary>
		/// Parse's a CSV row.  This method must be called consecutively for each row in
		/// the CSV file.  The last record to be read must be a null or empty record which
		/// signals that the CSV file has concluded.
		///	</summary>
		public static string[] ParseRecord(StreamReader reader, char escapeCharacter = '\"', char delimiterCharacter = ',') {
			string delimiterRegexPart = Regex.Escape(delimiterCharacter.ToString());
			string escapeRegexPart = Regex.Escape(escapeCharacter.ToString());

			// Each call consumes a single line. A null result means the end of the stream.
			string row = reader.ReadLine();
			if (row == null) return null;

			string nextRow = null;
			// Blank lines are joined to whatever follows, so one call can consume several physical
			// lines when a row starts empty.
			while (row == "") {
				nextRow = reader.ReadLine();

				if (nextRow == null) break;

				row += Environment.NewLine + nextRow;
			}

			// row cannot be null at this point because of the earlier return, so this branch never
			// runs.
			if (row == null) return new string[0];

			//split csv record into fields 
			Regex re = new Regex("(" + escapeRegexPart + "(?:" + escapeRegexPart + escapeRegexPart + "|[^" + escapeRegexPart + "])*" + escapeRegexPart + "|[^" + delimiterRegexPart + "]*)(?:" + delimiterRegexPart + "|$)");

			//replace double double quotes with a single quote char
			Regex re2 = new Regex(escapeRegexPart + escapeRegexPart);
			string escapeString = escapeCharacter.ToString();

			// The pattern allows an empty match at the end of the line, which produces a trailing
			// empty match that is dropped below.
			var matches = re.Matches(row);
			int matchCount = matches.Count;

			//if the last match is empty and does not follow a delimiter, just pretend like it isn't there.
			if (matchCount > 0 && matches[matchCount - 1].ToString() == "" && (matchCount == 1 || !matches[matchCount - 2].ToString().EndsWith(delimiterCharacter.ToString()))) {
				// Drops the trailing empty match, so "a,b" yields two fields and not three.
				matchCount -= 1;
			}
			var records = new string[matchCount];

			for (int j = 0; j < matchCount; j++) {
				var mat = matches[j];
				string csvVal = mat.Groups[1].Value;
				var sbVal = new StringBuilder();

				int trimRight = 0;
				int trimLeft = 0;
				int q;


				//count number of quotes at end of string, and trim right side of string
				for (q = csvVal.Length - 1; q >= 0 && csvVal[q] == escapeCharacter; q--) {
					trimRight++;
				}

				//count number of quotes at beginning of string, and trim left side of string
				for (q = 0; q < (csvVal.Length) && csvVal[q] == escapeCharacter; q++) {
					trimLeft++;
				}


				//if the match is like "foo, bar" (just a single ")
				//which means it is one
				int qCount = trimRight + trimLeft;
				// A field that is just a single escape character becomes an empty string.
				if (qCount == 1 && csvVal.Length == 1) {
					sbVal.Append(csvVal.Trim(escapeCharacter));
				}

				// if total number of quote chars is > 0 and an odd number, then the qoutes are messed up
				else if (qCount % 2 != 0) {
					//add it as-is
					sbVal.Append(csvVal);
				}

				//if we get here, then we have a normal match
				else {
					//trim off 2 (for each csv quote that is there) from the right side
					var trimmedVal = trimRight == 0 ? csvVal : csvVal.Substring(0, csvVal.Length - trimRight);

					// trim off the 2 (for each csv quote that is there) from the left
					trimmedVal = trimLeft == 0 ? trimmedVal : trimmedVal.Substring(trimLeft);

					//unescape the double double quotes
					trimmedVal = re2.Replace(trimmedVal, escapeString);

					//add this to the output string
					sbVal.Append(trimmedVal);
				}

				//lastly, add this string to the output array
				records[j] = sbVal.ToString();
			}

			return records;
		}

		/// <summary>
		/// Tests a CSV row to determine if the row's record data are all empty (ie, the
		/// complete row is empty).
		/// </summary>
		public static bool IsEmptyRecord(string[] record) {
			// A null record, which is what the end of the file returns, also counts as empty.
			if (record == null) return true;

			foreach (string val in record) {
				if (!string.IsNullOrEmpty(val)) {
					return false;
				}
			}
			return true;
		}

		#region Convertions...
		/// <summary>
		/// Tries to convert a CSV field value to a specified type.
		/// </summary>
		/// <typeparam name="T">The generic type to convert the value to. The converter must be able to convert from a string object.</typeparam>
		/// <param name="fieldValue">The CSV field value.</param>
		/// <param name="result">The out converted value from the CSV field value, if successful.</param>
		/// <param name="defaultValue">The default value to use if the CSV field value is null, whitespace or (''). </param>
		/// <param name="allowEmpty">Indicates that (''), whitespace or nulls are allowed.</param>
		/// <returns>True if the CSV field value was successfully converted, otherwise false.</returns>
		public static bool TryConvertValue<T>(string fieldValue, out T result, T defaultValue, bool allowEmpty) {
			// Returns false when conversion fails, but result keeps defaultValue in every case, so
			// callers can use it either way.
			bool ret = true;
			result = defaultValue;
			var converter = TypeDescriptor.GetConverter(typeof(T));
			if (converter != null) {
				// fieldValue must not be null, because Trim on null throws.
				string val = fieldValue.Trim();
				// Strips one pair of surrounding single quotes, for example "'42'" becomes "42".
				if (val.Length > 1 && val[0] == '\'' && val[val.Length - 1] == '\'') val = val.Substring(1, val.Length - 2);
				var sbconvert = new StringBuilder(val);
				if (val.Length > 1) {
					// A value containing '°' has those characters trimmed from its ends and is
					// prefixed with "31/12/" before conversion.
					if (val.Contains('°')) {
						val = val.Trim('°');
						sbconvert = new StringBuilder("31/12/");
						val = sbconvert.Append(val).ToString();
					}
				}

				// When allowEmpty is false, an empty value or "''" is not converted, and the
				// method returns true with the default value.
				if (allowEmpty || !(string.IsNullOrWhiteSpace(val) || val == "''")) {
					try {
						// ConvertFromString uses the current culture, so date and number formats
						// follow the server's culture.
						var cValue = converter.ConvertFromString(val);
						if (cValue == null) {
							ret = false;
						}
						else {
							try {
								result = (T)cValue;
							}
							catch {
								ret = false;
							}
						}
					}
					catch {
						ret = false;
					}
				}
			}
			else {
				ret = false;
			}

			return ret;
		}

		/// <summary>
		/// Tries to convert a CSV field value to a specified type.
		/// </summary>
		/// <typeparam name="T">The generic type to convert the value to. The converter must be able to convert from a string object.</typeparam>
		/// <param name="field">The CSV field value.</param>
		/// <param name="result">The out converted value from the CSV field value, if successful.</param>
		/// <returns>True if the CSV field value was successfully converted, otherwise false.</returns>
		public static bool TryConvertField<T>(string field, out T result) {
			// Blank fields succeed and give default(T).
			return TryConvertValue(field, out result, default(T), false);
		}

		/// <summary>
		/// Tries to convert a CSV field value to a specified type.
		/// </summary>
		/// <typeparam name="T">The generic type to convert the value to. The converter must be able to convert from a string object.</typeparam>
		/// <param name="field">The CSV field value.</param>
		/// <param name="result">The out converted value from the CSV field value, if successful.</param>
		/// <param name="defaultValue">The default value to use if the CSV field value is null, whitespace or (''). </param>
		/// <returns>True if the CSV field value was successfully converted, otherwise false.</returns>
		public static bool TryConvertField<T>(string field, out T result, T defaultValue) {
			// allowEmpty is true, so blank input is passed to the converter, which may reject it
			// and return false with defaultValue.
			return TryConvertValue(field, out result, defaultValue, true);
		}
		#endregion

	}
}
