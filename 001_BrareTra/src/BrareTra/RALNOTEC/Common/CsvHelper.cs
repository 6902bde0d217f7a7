using System;
using System.Collections.Generic;
using System.IO;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Basic, no fancy CSV file handling class that utilizes a simple iteration pattern over each row in the csv.
    /// </summary>
    internal abstract class CsvHelper
    {
        /// <summary>
        /// Very basic csv row parser, Microsoft wanted way too much dough for this.
        /// Used to correctly parse internal items and ignore delimiter chars and quotes in internal data.
        /// Inspiration:
        /// http://stackoverflow.com/a/3454778
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="escapeCharacter"></param>
        /// <param name="delimiterCharacter"></param>
        /// <returns></returns>
        public static string[] ParseRecord(StreamReader reader, char escapeCharacter = '"', char delimiterCharacter = ',')
        {
            // Starts with one empty field so that characters before the first delimiter have a
            // field to append to.
            var fieldValues = new List<string>
            {
                ""
            };

            var inQuotes = false;

            int nextChar;

            var @char = '\0';

            // Reads one record per call, leaving the reader positioned after the line break for
            // the next call.
            while ((nextChar = reader.Read()) != -1)
            {
                @char = (char)nextChar;

                // Quote characters are never kept; each one toggles quoted mode, so "a""b" yields
                // ab, not a"b.
                if (@char == escapeCharacter)
                {
                    inQuotes = !inQuotes;
                    continue;
                }

                // Delimiters inside quotes fall through and are kept as text.
                if (@char == delimiterCharacter)
                {
                    if (!inQuotes)
                    {
                        fieldValues.Add("");
                        continue;
                    }
                }

                // Only newline and newline operations indicate a full row has been completed
                if (@char != '\r' && @char != '\n')
                {
                    fieldValues[fieldValues.Count - 1] += @char;

                    continue;
                }

                // A lone "\n" ends the record, as does "\r\n".
                if (@char != '\r')
                {
                    break;
                }

                // On "\r\n" the "\n" is read as well, so the next record begins after it.
                var peek = reader.Peek();

                if (peek != '\n') continue;

                reader.Read();

                break;
            }

            return fieldValues.ToArray();
        }

        /// <summary>
        /// Checks if the line has no content and is completely empty space chars of any form
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        public static bool IsEmptyRecord(string[] record)
        {
            // An empty or blank line parses to a single field, which is what this detects.
            return record.Length == 1 && string.IsNullOrWhiteSpace(record[0]);
        }

        /// <summary>
        /// Convert field strings to data primitives
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="fieldValue"></param>
        /// <param name="result"></param>
        /// <param name="defaultValue"></param>
        /// <param name="allowEmpty"></param>
        /// <returns></returns>
        public static bool TryConvertValue<T>(string fieldValue, out T result, T defaultValue, bool allowEmpty)
        {
            // The default value is returned on every failed conversion.
            result = defaultValue;

            // Check the type to see if it's nullable. If so use its Nullable<T>.Value.GetType to get the "real object"'s type.
            // convert via GetTypeCode and IConvertible
            // https://www.reddit.com/r/csharp/comments/1pe67o/converting_from_string_to_int_nint_or_nullable_in/

            var type = typeof(T);

            var underlyingType = Nullable.GetUnderlyingType(type);

            // Nullable types switch on their inner type, so int? is handled as Int32.
            var tc = Type.GetTypeCode(underlyingType ?? type);

            // If the underlying type is not null then the property needs nullable support
            if (underlyingType != null)
            {
                // A blank value for a nullable type becomes null only when allowEmpty is set;
                // otherwise parsing is tried and fails.
                if (string.IsNullOrWhiteSpace(fieldValue) && allowEmpty)
                {
                    result = default(T);

                    return true;
                }

                type = underlyingType;
            }

            // Non-nullable type might not be anothertype listed here - Char, String, Decimal, DateTime
            switch (tc)
            {
                case TypeCode.Boolean:
                    // Parsing uses the current culture for dates and numbers.
                    if (bool.TryParse(fieldValue, out var boolResult))
                    {
                        result = (T)(object)boolResult;
                        return true;
                    }
                    break;
                case TypeCode.Int32:
                    if (int.TryParse(fieldValue, out var intResult))
                    {
                        result = (T)(object)intResult;
                        return true;
                    }
                    break;
                case TypeCode.Int64:
                    if (long.TryParse(fieldValue, out var longResult))
                    {
                        result = (T)(object)longResult;
                        return true;
                    }
                    break;
                case TypeCode.DateTime:
                    if (DateTime.TryParse(fieldValue, out var dateResult))
                    {
                        result = (T)(object)dateResult;
                        return true;
                    }
                    break;
                case TypeCode.Decimal:
                    if (decimal.TryParse(fieldValue, out var decimalResult))
                    {
                        result = (T)(object)decimalResult;
                        return true;
                    }
                    break;
                case TypeCode.Double:
                    if (double.TryParse(fieldValue, out var doubleResult))
                    {
                        result = (T)(object)doubleResult;
                        return true;
                    }
                    break;
                case TypeCode.String:
                    // With allowEmpty, an empty or null string is accepted as is.
                    if (allowEmpty)
                    {
                        result = (T)(object)fieldValue;
                        return true;
                    }

                    if (!string.IsNullOrWhiteSpace(fieldValue))
                    {
                        result = (T)(object)fieldValue;
                        return true;
                    }
                    break;
                default:
                    try
                    {
                        var conversionType = type;

                        // This uses IConvertible.ToXXXX to do the appropriate type conversion
                        TypeCode underlyingTypeCode;
                        // Enums reach here because their type code is that of their integer base
                        // type only for non-enum cases; enum values parse as numbers and are
                        // converted to the enum.
                        if (type.IsEnum)
                        {
                            // Get the base type of the underlying type prior to aliasing the type we need (e.g. PADatasourceLinkType)
                            var underlyingIntType = Enum.GetUnderlyingType(type);

                            underlyingTypeCode = Type.GetTypeCode(underlyingIntType);
                        }
                        else
                        {
                            // For a non-nullable, non-enum type, underlyingType is null and
                            // GetTypeCode(null) returns Empty, so this falls to ChangeType.
                            underlyingTypeCode = Type.GetTypeCode(underlyingType);
                        }

                        switch (underlyingTypeCode)
                        {
                            case TypeCode.SByte:
                                {
                                    var tryParseResult = sbyte.TryParse(fieldValue, out var byteVal);

                                    if (tryParseResult)
                                    {
                                        // Perform a Convert.ChangeType to the explicit value so enum Sets don't freak
                                        result = (T)Convert.ChangeType(byteVal, type, null);

                                        return true;
                                    }
                                    break;
                                }
                            case TypeCode.Int32:
                                {
                                    var tryParseResult = int.TryParse(fieldValue, out var intVal);

                                    if (tryParseResult)
                                    {
                                        // Perform a Convert.ChangeType to the explicit value so enum Sets don't freak
                                        result = (T)Convert.ChangeType(intVal, type, null);

                                        return true;
                                    }
                                    break;
                                }
                        }

                        // Run the pure conversion type
                        result = (T)Convert.ChangeType(fieldValue, conversionType);

                        return true;
                    }
                    catch (Exception)
                    {
                        // DateTime will error out on DBNull.value so we suppress this throw, and default to the defualt!
                    }

                    break;
            }

            result = defaultValue;

            return false;
        }

        public static bool TryConvertField<T>(string field, out T result)
        {
            // Blank input on a nullable type gives null and true.
            return CsvHelper.TryConvertValue(field, out result, default, true);
        }

        public static bool TryConvertField<T>(string field, out T result, T defaultValue)
        {
            return CsvHelper.TryConvertValue(field, out result, defaultValue, true);
        }
    }
}
