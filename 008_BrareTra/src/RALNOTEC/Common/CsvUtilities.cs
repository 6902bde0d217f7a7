using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Reads CSV one record at a time from a StreamReader.
    /// </summary>
    internal static class CsvUtilities
    {
        /// <summary>
        /// Parse an individual CSV Record
        /// </summary>
        /// <param name="reader">Stream reader to read record from.</param>
        /// <param name="escapeCharacter">Character to use as an escape</param>
        /// <param name="delimiterCharacter">Character to delimit fields</param>
        /// <returns>Array of strings that are the fields in the record.</returns>
        public static string[] ParseRecord(StreamReader reader, char escapeCharacter = '"', char delimiterCharacter = ',')
        {
            // Reads one record and stops after its line end, leaving the reader at the next
            // record. A newline inside an escaped field becomes one space and does not end the
            // record.
            List<string> record = new List<string>();
            bool recordComplete = false;
            bool inEscape = false;
            StringBuilder fieldValue = new StringBuilder();

            // The loop stops at the record's line end or at end of stream. After the loop the last
            // field is always added, so an empty or exhausted stream yields one empty field.
            while (reader.Peek() >= 0 && !recordComplete)
            {
                char c = (char)reader.Read();
                //Look for CR and LF - ignore till end of line if escaped.
                if (c == 0x0d)  //CR
                {
                    // CR LF counts as one line end. Peek returns -1 at end of stream, which casts
                    // to 0xFFFF and never matches.
                    if ((UInt16)reader.Peek() == 0x0a)     //LF - eat it
                        reader.Read();

                    //One space for a newline
                    if (inEscape)
                        fieldValue.Append(' ');
                    else
                        recordComplete = true;  //End of record;
                }
                else if (c == 0x0a)     //LF
                {
                    //One space for a newline
                    if (inEscape)
                        fieldValue.Append(' ');
                    else
                        recordComplete = true;  //End of Row
                }
                //Field parsing
                else if (fieldValue.Length == 0 && !inEscape)
                {
                    // Start of a field: leading whitespace is skipped, an escape character opens
                    // escaped mode, and a delimiter means the field was empty. For example, a,
                    // "b,c", gives "a", "b,c" and "".
                    if (c == escapeCharacter)
                        inEscape = true;
                    else if (c == delimiterCharacter)
                        record.Add(string.Empty);   //Last field is empty, so add an empty string
                    else if (!Char.IsWhiteSpace(c))
                        fieldValue.Append(c);
                }
                else if (c == delimiterCharacter)       //Delimiter
                {
                    if (inEscape)
                    {
                        fieldValue.Append(c);
                    }
                    else
                    {
                        record.Add(fieldValue.ToString());
                        fieldValue.Clear();
                    }
                }
                else if (c == escapeCharacter)
                {
                    //Check for double quote escaping
                    if (inEscape)
                    {
                        // Two escape characters in a row inside an escaped field give one literal
                        // escape character, and a single one closes escaped mode. For example,
                        // "a""b" reads as a"b.
                        if ((UInt16)reader.Peek() == escapeCharacter)
                        {
                            reader.Read();          //Eat and append - the escapeCharacter
                            fieldValue.Append(c);
                        }
                        else
                            inEscape = false;
                    }
                    else
                        fieldValue.Append(c);
                }
                else
                    fieldValue.Append(c);
            }

            //End of record
            if (fieldValue.Length > 0)
                record.Add(fieldValue.ToString());
            else
                record.Add(string.Empty);   //Last field is empty, so add an empty string

            return record.ToArray();
        }

        /// <summary>
        /// Check to see if the record passed in is empty.  
        /// Empty record is only one field with an empty string.
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        public static bool IsEmptyRecord(string[] record)
        {
            // Matches what ParseRecord returns for a blank line or end of stream. A null record
            // throws.
            return (record.Length == 1 && record[0] == string.Empty);
        }

        /// <summary>
        /// Convert field to a type or default value
        /// </summary>
        /// <typeparam name="T">Type of field</typeparam>
        /// <param name="fieldValue">Value in the field</param>
        /// <param name="result">Reference to converted value</param>
        /// <param name="defaultValue">Default value if errors occurred in conversion</param>
        /// <param name="allowEmpty">Flag to control valid return for an empty string -  empty validates against bool and valid state should be in result.</param>
        /// <returns></returns>
        public static bool TryConvertValue<T>(string fieldValue, out T result, T defaultValue, bool allowEmpty)
        {
            bool valueValid = false;

            // Blank input returns the default and is valid only when allowEmpty is set.
            if (!string.IsNullOrWhiteSpace(fieldValue))
            {
                fieldValue = fieldValue.Trim();

                //Process these generically.  valueToReturn will be set to the valueToReturn obtained or the default valueToReturn
                //Enums and DateTime are handled separately below.
                try
                {
                    Type t = typeof(T);
                    //Test the converted type is a defined value in the type.
                    result = (T)TypeDescriptor.GetConverter(t).ConvertFromString(fieldValue);

                    // Enum converters accept numbers that are not declared members. Such a value
                    // is left in result, but false is returned.
                    valueValid = t.IsEnum ? Enum.IsDefined(t, result) : true;
                }
                catch
                {
                    // Any conversion failure gives the default and false.
                    result = defaultValue;
                }
            }
            else
            {
                result = defaultValue;
                valueValid = allowEmpty;
            }

            return valueValid;
        }

        /// <summary>
        /// Try and convert a string to a value.  Always returns a result, which is defaultValue when conversion fails.
        /// </summary>
        /// <typeparam name="T">Source type</typeparam>
        /// <param name="field">CSV Field</param>
        /// <param name="result">Reference to the result value.</param>
        /// <returns>TRUE / FALSE depending on conversion success.</returns>
        public static bool TryConvertField<T>(string field, out T result)
        {
            // default(T) is the fallback: 0, false or null depending on T.
            return TryConvertField<T>(field, out result, default(T));
        }

        /// <summary>
        /// Try to convert a string to a value.  Fails back to the default value if specified.
        /// </summary>
        /// <typeparam name="T">Source type</typeparam>
        /// <param name="field">CSV Field</param>
        /// <param name="result">Reference to the result value.</param>
        /// <param name="defaultValue">Fallback value on conversion failure</param>
        /// <returns>TRUE / FALSE depending on conversion success.</returns>
        public static bool TryConvertField<T>(string field, out T result, T defaultValue)
        {
            bool converted = false;
            result = defaultValue;

            // Whitespace-only input trims to empty and is treated as an empty field.
            if (!string.IsNullOrEmpty(field))
                field = field.Trim();

            // Unlike TryConvertValue, an empty field always succeeds here and leaves the default
            // in result.
            if (!string.IsNullOrEmpty(field))
            {
                try
                {
                    Type t = typeof(T);
                    result = (T)TypeDescriptor.GetConverter(t).ConvertFromString(field);

                    // An enum number that is not declared returns false but stays in result.
                    converted = t.IsEnum ? Enum.IsDefined(t, result) : true;
                }
                catch { }
            }
            else
                converted = true;    //Empty fields are true

            return converted;
        }
    }
}
