using NLog;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using System;
using System.IO;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    /// <summary>
    /// A text file reader.  Reads in from csv.
    /// </summary>
    public abstract class CsvCustomFieldImporter : BaseCustomFieldFileImporter
    {
        /// <summary>
        /// This is the delimiter character between fields.
        /// </summary>
        public char DelimiterCharacter { get; set; }
        
        /// <summary>
        /// This is the escape character.
        /// </summary>
        public char EscapeCharacter { get; set; }

        /// <summary>
        /// Counts every line read, including blank ones, so error messages give the physical line
        /// number.
        /// </summary>
        private int _currentFileLine;

        public CsvCustomFieldImporter() {}
        public CsvCustomFieldImporter(ICustomFieldService customFieldService) : base(customFieldService) { }

        /// <summary>
        /// Returns true if an entry with the supplied number of columns is valid for the supplied field type.
        /// </summary>
        protected abstract bool EntryHasCorrectFieldCount(PACustomFieldType type, int fieldCount);

        /// <summary>
        /// Returns true if the supplied value can be parsed into the given type.  If it can be parsed, the value is stored.
        /// </summary>
        protected abstract bool TryParseParentValue(string[] entry, int fieldId, PACustomFieldType fieldType, out CustomFieldValue value);

        /// <summary>
        /// Returns true if the supplied value can be parsed into the given type.  If it can be parsed, the value is stored.
        /// </summary>
        protected abstract bool TryParseValue(string[] entry, int fieldId, PACustomFieldType fieldType, out CustomFieldValue value);

        /// <summary>
        /// Tries to parse a field into the supplied type from the supplied index.  Returns the value in the supplied variable.
        /// Returns false if the input string was incorrectly formatted.
        /// Missing a value is considered a formatting issue.
        /// </summary>
        protected bool TryParseRequiredColumn<T>(string[] entry, int columnIndex, string columnName, out T result)
        {
            result = default;

            try
            {
                // Convert.ChangeType uses the current culture, so decimal separators in the file
                // must match it.
                result = (T)Convert.ChangeType(entry[columnIndex], typeof(T));
                return true;
            }
            catch (Exception e)
            {
                // An index miss is reported as " (no value)" so a short row reads differently from
                // a bad format.
                var offset = e is IndexOutOfRangeException || e.InnerException is IndexOutOfRangeException ? " (no value)" : "";
                LogError($"Could not parse {columnName}{offset} due to expection: {e.Message}");
                return false;
            }
        }

        /// <summary>
        /// Tries to parse a field into the supplied type from the supplied index.  Returns the value in the supplied variable.
        /// Returns false if the input string was incorrectly formatted.
        /// </summary>
        protected bool TryParseOptionalColumn<T>(string[] entry, int columnIndex, string columnName, out T result, T defaultValue = default)
        {
            result = default;

            try
            {
                // An empty or missing column takes the default value.
                result = columnIndex < entry.Length && !String.IsNullOrWhiteSpace(entry[columnIndex]) ? (T)Convert.ChangeType(entry[columnIndex], typeof(T)) : defaultValue;
                return true;
            }
            catch (Exception e)
            {
                LogError($"Failed to parse {columnName} column due to exception: {e.Message}");
                return false;
            }
        }

        /// <summary>
        /// Reads one line per call; callers loop until EndOfFile is set.
        /// </summary>
        protected override ReadResult Read(CustomField field, StreamReader reader)
        {
            var result = new ReadResult();

            string line = reader.ReadLine();
            // Incremented before the null check so the count includes the final read.
            _currentFileLine++;

            if (line == null)
            {
                result.EndOfFile = true;
                return result;
            }

            // We need to allow empty lines since the old file format used them as deliniators.
            if (String.IsNullOrWhiteSpace(line))
            {
                result.IsEmpty = true;
                return result;
            }

            // Trim runs before Split, so leading or trailing spaces on the whole line are removed
            // but not inside columns; a delimiter inside a value is not escaped here and changes
            // the column count.
            var entry = line.Trim().Split(DelimiterCharacter);

            if (!EntryHasCorrectFieldCount(field.ValueType, entry.Length))
            {
                LogError($"Encountered bad entry at line {_currentFileLine}");
                return result;
            }

            // Get ID
            if (!TryParseRequiredColumn(entry, 0, "ID", out int fieldId))
                return result;

            // The value is parsed before the parent; a bad value fails the row even if the parent
            // is valid.
            if (!TryParseValue(entry, fieldId, field.ValueType, out CustomFieldValue value))
                return result;

            result.CustomFieldValue = value;

            // A parent that fails to parse is dropped silently and the row still counts as a
            // success.
            if (field.CanHaveParent && TryParseParentValue(entry, fieldId, field.ValueType, out CustomFieldValue parentValue))
                result.ParentCustomFieldValue = parentValue;

            result.Success = true;
            return result;
        }
    }
}
