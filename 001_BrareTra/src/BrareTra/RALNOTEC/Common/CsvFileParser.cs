/*
 * Splits delimited text into records and converts field strings to typed values. Each ParseRecord
 * call consumes the reader up to and including one line break, so repeated calls walk a stream
 * record by record. IsEmptyRecord lets callers skip blank lines, and the TryConvertField overloads
 * both route into TryConvertValue, differing only in whether blank input may yield a default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;

namespace BrareTra.RALNOTEC.Common
{
    /*
     * Contains methods that helps with the parsing of csv contents.
     */
    internal abstract class CsvFileParser
    {
        public static string[] ParseRecord(StreamReader reader, char escapeCharacter = '"', // NOSONAR
            char delimiterCharacter = ',')
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            var inEscape = false;

            // At end of stream the loop never runs, and the result is a single empty field, which
            // IsEmptyRecord treats as empty.
            while (reader.Peek() >= 0)
            {
                var c = (char)reader.Read();

                if (inEscape)
                {
                    if (c == escapeCharacter)
                    {
                        // A doubled escape character inside quotes is a literal one, so "b""c"
                        // yields b"c.
                        if (reader.Peek() == escapeCharacter)
                            field.Append((char)reader.Read());
                        else
                            inEscape = false;
                    }
                    else
                    {
                        field.Append(c);
                    }

                    continue;
                }

                // The escape character opens quoting anywhere in a field, not just at its start:
                // ab"c,d"e is read as the single field abc,de.
                if (c == escapeCharacter)
                {
                    inEscape = true;
                    continue;
                }

                if (c == delimiterCharacter)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                    continue;
                }

                // CR, LF and CRLF all end a record, while line breaks inside quotes were kept
                // above as field text.
                if (c == '\r')
                {
                    if (reader.Peek() == '\n')
                        reader.Read();
                    break;
                }

                if (c == '\n')
                    break;

                field.Append(c);
            }

            // The last field is added even when it is empty, so a,b, gives three fields.
            fields.Add(field.ToString());
            return fields.ToArray();
        }
    
        public static bool IsEmptyRecord(string[] record)
        {
            return !record.Any() || record.All(string.IsNullOrEmpty);
        }

        public static bool TryConvertValue<T>(string fieldValue, out T result, T defaultValue, bool allowEmpty)
        {
            result = default(T);
            var type = typeof(T);
            var underlyingType = Nullable.GetUnderlyingType(type);

            // Blank input returns defaultValue only when allowEmpty is set and T is a value type,
            // nullable ones included; reference types such as string go on to conversion.
            if (type.IsValueType && allowEmpty && fieldValue.IsNullOrEmptyOrWhiteSpace() ||
                underlyingType != null && allowEmpty && fieldValue.IsNullOrEmptyOrWhiteSpace())
            {
                result = defaultValue;
                return true;
            }

            // Nullable targets convert through their underlying type, so int? uses the int
            // converter, and the boxed int unboxes into T.
            if (underlyingType != null)
                type = underlyingType;

            try
            {
                // see if the desired type can be converted from a string
                var converter = TypeDescriptor.GetConverter(type);
                if (converter != null && converter.CanConvertFrom(typeof(string)))
                {
                    // A value that fails to parse throws from the converter; that is caught below
                    // and reported as false.
                    result = (T)converter.ConvertFrom(fieldValue);
                }
                else
                {
                    result = (T)Convert.ChangeType(fieldValue, type);
                }
            }
            catch (Exception)
            {
                result = default(T);
                return false;
            }

            return true;
        }

        public static bool TryConvertField<T>(string field, out T result)
        {
            return TryConvertValue(field, out result, default(T), false);
        }

        public static bool TryConvertField<T>(string field, out T result, T defaultValue)
        {
            // TryConvertField<int>("", out r, 5) returns true with r = 5, whereas the overload
            // without a default attempts a real conversion.
            return TryConvertValue(field, out result, defaultValue, true);
        }
    }
}
