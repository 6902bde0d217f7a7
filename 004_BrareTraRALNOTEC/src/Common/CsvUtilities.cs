/*
 * Reads delimited text records from a stream and turns field strings into typed values.
 * ParseRecord splits one record into raw strings, IsEmptyRecord checks for blank lines, and
 * TryConvertValue/TryConvertField turn each string into a T through the type's TypeDescriptor
 * converter. The parser keeps no state between calls, so calling it repeatedly on the same reader
 * walks record by record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Static helpers only; the class is abstract so it is never instantiated.
    /// </summary>
    abstract class CsvUtilities
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string[] ParseRecord(StreamReader reader, char escapeCharacter = '"', char delimiterCharacter = ',')
        {
            // Holds the characters of the field currently being read; cleared after each
            // delimiter.
            var sb = new StringBuilder();
            var results = new List<string>();
            int c;
            while ((c = reader.Read()) >= 0)
            {
                var ch = (char)c;
                // Only an escape character can end a field: a delimiter or line break that does
                // not follow one is appended as an ordinary character.
                if (ch == escapeCharacter)
                {
                    // Looks at the character after the escape: a second escape is a literal
                    // escape, a delimiter ends the field, CR LF ends the record, and anything else
                    // (such as the first letter after an opening quote) is kept. Trace for "a","b"
                    // then CR LF: the first quote is dropped and a kept, quote-comma adds "a",
                    // quote-b keeps b, quote-CR-LF adds "b" and returns ["a","b"].
                    if ((c = reader.Read()) >= 0)
                    {
                        ch = (char)c;
                        if (ch == escapeCharacter)
                            sb.Append(ch);
                        else
                            if (ch == delimiterCharacter)
                        {
                            results.Add(sb.ToString());
                            sb.Clear();
                        }
                        else
                            if (ch == '\r' && reader.Peek() == '\n')
                        {
                            // Consumes the LF that Peek only looked at, so the next call starts on
                            // the following record.
                            reader.Read();
                            results.Add(sb.ToString());
                            break;
                        }
                        else
                            sb.Append(ch);
                    }
                    else
                    {
                        // End of stream right after an escape still closes the last field.
                        results.Add(sb.ToString());
                        break;
                    }
                }
                else
                    sb.Append(ch);
            }
            // Characters read after the last escape-terminated field are not added; at end of
            // stream with no such field the result is an empty array.
            return results.ToArray();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsEmptyRecord(string[] record)
        {
            // Treats both "no fields" and "one whitespace-only field" as blank.
            return record.Length == 0 || (record.Length == 1 && record[0].Trim() == String.Empty);
        }


        /// <summary>
        /// Converts a string field to specified type. 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryConvertValue<T>(string fieldValue, out T result, T defaultValue, bool allowEmpty)
        {
            // Null and, when allowEmpty is set, whitespace-only text both yield defaultValue and
            // count as success.
            if (fieldValue == null)
            {
                result = defaultValue;
                return true;
            }

            if (allowEmpty && fieldValue.Trim() == String.Empty)
            {
                result = defaultValue;
                return true;
            }

            // False here means only that T's converter cannot read strings; text the converter
            // rejects is reported by the converter rather than by a false result.
            if (!TryConvertField(fieldValue, out result))
            {
                result = defaultValue;
                // Failed conversion
                return false;
            }


            return true;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryConvertField<T>(string field, out T result)
        {

            var source = TypeDescriptor.GetConverter(typeof(T));
            if (source.CanConvertFrom(typeof(string)))
            {
                // The field is trimmed first, so " 42 " converts the same as "42".
                result = (T)source.ConvertFromString(field.Trim());
                return true;
            }

            result = default(T);
            return false;
        }



        /// <summary>
        /// Converts a string field to specified type. 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryConvertField<T>(string field, out T result, T defaultValue)
        {

            var source = TypeDescriptor.GetConverter(typeof(T));
            if (source.CanConvertFrom(typeof(string)))
            {
                result = (T)source.ConvertFromString(field.Trim());
                return true;
            }

            // Same as the two-argument overload except that defaultValue, not default(T), is
            // returned on failure.
            result = defaultValue;
            return false;
        }

    }
}
