using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// CsvParser contains common methods for parsing CSV files
    /// </summary>
    internal abstract class CsvParser
    {
        /// <summary>
        /// Parses the CSV file and returns an array of strings with each element being one CSV element
        /// </summary>
        /// <param name="reader">An instance of <see cref="System.IO.StreamReader"/> pointing to the file to process</param>
        /// <param name="escapeCharacter"></param>
        /// <param name="delimiterCharacter"></param>
        /// <returns></returns>
        public static string[] ParseRecord(StreamReader reader, char escapeCharacter = '"', char delimiterCharacter = ',')
        {
            // Holds the current trimmed line. It is refilled from the reader when a quoted field
            // continues onto the next line.
            var builder = new StringBuilder(200);
            var elementList = new StringBuilder(200);
            var delimCount = 0;
            var elementIndex = 0;
            var elementEnds = new List<int>();
            // 'x' is a placeholder meaning no previous character.
            var lastChr = 'x';

            var result = GetFromChunk(reader, builder);
            // Returns null only at end of stream. A blank line returns an empty array, because no
            // elements are built from it.
            if (builder.Length == 0)
            {
                return null;
            }
            while (true == result)
            {
                for (var i = 0; i < builder.Length; i++)
                {
                    var chr = builder[i];

                    // An escape character at the very start of the first field, when nothing has
                    // been collected yet and the previous character was also an escape, discards
                    // the whole line and ends the scan.
                    if (elementIndex == 0 && delimCount == 0 && IsEscapeCharacter(escapeCharacter, chr) && (string.IsNullOrEmpty(elementList.ToString()) && IsEscapeCharacter(escapeCharacter, lastChr)))
                    {
                        builder.Clear();
                        builder.Length = 0;
                        elementIndex = 0;
                        delimCount = 0;
                        elementList.Clear();
                        elementList.Length = 0;
                        lastChr = 'x';
                        break;
                    }

                    // Skips a repeated escape character once enough text has been collected. The
                    // skip does not update lastChr.
                    if (elementList.Length > i && IsEscapeCharacter(escapeCharacter, chr) && IsEscapeCharacter(escapeCharacter, lastChr))
                    {
                        continue;
                    }
                    else
                    {
                        lastChr = chr;
                    }

                    // delimCount tracks quoting in the first field only: 0 outside quotes, 1
                    // inside, 2 after the closing quote.
                    if (elementIndex == 0 && delimCount == 0 && IsEscapeCharacter(escapeCharacter, chr))
                    {
                        delimCount = 1;
                        continue;
                    }
                    else if ((delimCount == 1) && (IsEscapeCharacter(escapeCharacter, chr)))
                    {
                        delimCount = 2;
                        continue;
                    }

                    // found field delimiter in csv
                    if (chr == delimiterCharacter && (delimCount == 0 || delimCount == 2))
                    {
                        elementEnds.Add(elementList.Length);
                        delimCount = 0;
                        elementIndex++;
                        continue;
                    }

                    if (elementIndex > 0)
                    {
                        // add to csv string
                        elementList.Append(chr);
                    }
                    else
                    {
                        // Inside an opening quote of the first field, whitespace is dropped.
                        if (delimCount != 1 || char.IsWhiteSpace(chr) == false)
                        {
                            elementList.Append(chr);
                        }
                    }
                }

                // While still inside quotes (delimCount 1), the next line is read and appended.
                // The line break itself is not kept.
                if (delimCount == 0 || delimCount == 2)
                {
                    break;
                }
                result = GetFromChunk(reader, builder);
            }
            // Each element is returned as its own string. Delimiters are not kept.
            elementEnds.Add(elementList.Length);
            var text = elementList.ToString();
            var parts = new string[elementList.Length == 0 && elementIndex == 0 ? 0 : elementEnds.Count];
            var start = 0;
            for (var p = 0; p < parts.Length; p++)
            {
                parts[p] = text.Substring(start, elementEnds[p] - start);
                start = elementEnds[p];
            }
            return GetRecordFromElements(parts);
        }

        private static bool IsEscapeCharacter(char escapeCharacter, char findCharacter)
        {
            return findCharacter.Equals(escapeCharacter);
        }

        private static bool GetFromChunk(StreamReader reader, StringBuilder builder)
        {
            var line = reader.ReadLine();
            if (line == null)
            {
                return false;
            }
            builder.Clear();
            // Lines are trimmed, so leading and trailing spaces in the outer fields are lost.
            builder.Append(line.Trim());

            return true;
        }

        private static string[] GetRecordFromElements(string[] elementList)
        {
            if (elementList == null || elementList.Length == 0)
            {
                return null;
            }
            var array = new string[elementList.Length];
            for (var i = 0; i < elementList.Length; i++)
            {
                var element = elementList[i];

                if (element.Length > 0)
                {
                    // Trims literal double quotes, not the escape character that was passed in.
                    element = element.Trim('"');
                }
                
                array[i] = element;
            }

            return array;
        }

        /// <summary>
        /// Checks to see if the supplied parsed record is empty
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        public static bool IsEmptyRecord(string[] record)
        {
            // A single empty element also counts as empty.
            return (record == null || record.Length == 0 ||
                    record.GetUpperBound(0) == 0 && string.IsNullOrEmpty(record[0]));
        }

        /// <summary>
        /// Static method to convert anything to anything
        /// </summary>
        /// <param name="fieldValue"></param>
        /// <param name="result"></param>
        /// <param name="defaultValue"></param>
        /// <param name="allowEmpty">Empty results are returned from the generic version as null. AllowEmptyNull allows you to trap this and assign a default value</param>
        /// <returns></returns>
        public static bool TryConvertValue<T>(string fieldValue, out T result, T defaultValue, bool allowEmpty)
        {
            bool ret = false;
            result = default(T);
            try
            {
                if (true == string.IsNullOrEmpty(fieldValue))
                {
                    // A default is used only when allowEmpty is set. A null default falls through
                    // to the type default.
                    if (true == allowEmpty && null != defaultValue)
                    {
                        result = defaultValue;
                    }
                    else
                    {
                        Type t = typeof(T);

                        if (true == t.IsValueType)
                        {
                            result = default(T);
                        }
                        else
                        {
                            // For reference types other than string, ChangeType of the empty
                            // string throws, and the method returns false.
                            result = (T)System.Convert.ChangeType(string.Empty, typeof(T));
                        }
                    }
                }
                else
                {
                    result = (T)System.Convert.ChangeType(fieldValue, typeof(T));
                }
                ret = true;
            }
            catch (Exception)
            {
            }

            return ret;
        }

        /// <summary>
        /// Static method to convert anything to anything
        /// </summary>
        /// <param name="field"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public static bool TryConvertField<T>(string field, out T result)
        {
            return TryConvertValue(field, out result, default(T), false);
        }

        /// <summary>
        /// Static method to convert anything to anything
        /// </summary>
        /// <param name="field"></param>
        /// <param name="result"></param>
        /// <param name="defaultValue">Empty results return default value of type</param>
        /// <returns></returns>
        public static bool TryConvertField<T>(string field, out T result, T defaultValue)
        {
            return TryConvertValue(field, out result, defaultValue, true);
        }
    }
}
