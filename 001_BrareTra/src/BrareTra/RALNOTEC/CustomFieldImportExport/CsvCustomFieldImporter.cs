/*
 * Turns one CSV line per call into a custom field value for the file importer's row loop, which
 * keeps calling Read until it reports end of file and saves each value it gets back. Each line is
 * split with the configurable delimiter and escape characters. Column 0 must parse as an integer
 * entry type and column 1 as a field ID; for Linked fields, column 2 holds a child value or,
 * failing that, a parent value. Subclasses decide through three abstract hooks how columns become
 * a value and how many columns a Linked row may have. Problems go both to the task logger and to
 * the shared error list that becomes the import's message.
 */
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using System;
using System.IO;
using System.Linq;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    public abstract class CsvCustomFieldImporter : BaseCustomFieldFileImporter
    {
        Char _escapeCharacter;
        Char _delimiterCharacter;
        Int32 _customValueIndex;

        /// <summary>
        /// Read asks this only for a Linked-type row whose column count isn't 3, on a field that
        /// isn't a SimpleDropdown; returning false rejects the row.
        /// </summary>
        protected abstract Boolean EntryHasCorrectFieldCount(PACustomFieldType type, Int32 fieldCount);
        /// <summary>
        /// Read tries this only on Linked fields, when column 2 is blank or TryParseValue fails,
        /// and passes the value field ID rather than the row's field ID.
        /// </summary>
        protected abstract Boolean TryParseParentValue(String[] entry, Int32 fieldId, PACustomFieldType fieldType, out CustomFieldValue value);
        /// <summary>
        /// Receives the field ID parsed from column 1; whatever FieldId the returned value carries
        /// is then replaced by the imported field's own ID.
        /// </summary>
        protected abstract Boolean TryParseValue(String[] entry, Int32 fieldId, PACustomFieldType fieldType, out CustomFieldValue value);

        // Default to base constructor.
        public CsvCustomFieldImporter()
            : base()
        {
            // Both constructors default to a double quote as escape and a comma as delimiter.
            _escapeCharacter = '\"';
            _delimiterCharacter = ',';
        }

        public CsvCustomFieldImporter(ICustomFieldService customFieldService)
            : base(customFieldService)
        {
            _escapeCharacter = '\"';
            _delimiterCharacter = ',';
        }

        #region Properties

        /// <summary>
        /// Both characters are handed to Utils.CSVParser.ParseCSVString for each line, so a change
        /// takes effect from the next Read.
        /// </summary>
        public Char DelimiterCharacter
        {
            get { return this._delimiterCharacter; }
            set { this._delimiterCharacter = value; }
        }
        public Char EscapeCharacter
        {
            get { return this._escapeCharacter; }
            set { this._escapeCharacter = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The field a child value's parent value belongs to: a linked field's first field for its
        /// second, else the imported field itself.
        /// </summary>
        protected Int32 ParentValueFieldId
        {
            get
            {
                // The field is fetched from the service on each use of the property. A missing
                // field or a LinkParentId of 0 gives FieldId itself; for example, field 12 with
                // LinkParentId 7 gives 7.
                CustomField imported = _customFieldService.GetField(FieldId);
                return imported != null && imported.LinkParentId != 0 ? imported.LinkParentId : FieldId;
            }
        }

        protected Boolean TryParseRequiredColumn<T>(string[] entry, Int32 columnIndex, String columnName, out T result)
        {
            T _data = default(T);

            // columnIndex must lie within entry: it is read for this log line before the try, so
            // an out-of-range index throws to the caller instead of returning false.
            _logger.AddLine(String.Format("Parsing {0}={1}", columnName, entry[columnIndex]), PATaskLoggerMessageType.Information);
            try
            {
                Utils.CSVParser.ParseValue(entry[columnIndex], ref _data);
                _logger.AddLine(String.Format("Parsed {0}", columnName), PATaskLoggerMessageType.Information);
            }
            catch (Exception ex)
            {
                _logger.AddLine(String.Format("Failed to parse {0}.", columnName));

                result = default(T);
                return false;
            }

            result = _data;
            return true;
        }
        /// <summary>
        /// The only difference from the required form is the starting value handed by reference to
        /// CSVParser.ParseValue. If parsing throws, both methods return false with default(T), not
        /// defaultValue.
        /// </summary>
        protected Boolean TryParseOptionalColumn<T>(string[] entry, Int32 columnIndex, String columnName, out T result, T defaultValue = default(T))
        {
            T _data = defaultValue;

            _logger.AddLine(String.Format("Parsing {0}={1}", columnName, entry[columnIndex]), PATaskLoggerMessageType.Information);
            try
            {
                Utils.CSVParser.ParseValue(entry[columnIndex], ref _data);
                _logger.AddLine(String.Format("Parsed {0}", columnName), PATaskLoggerMessageType.Information);
            }
            catch (Exception ex)
            {
                _logger.AddLine(String.Format("Failed to parse {0}.", columnName));

                result = default(T);
                return false;
            }

            result = _data;
            return true;
        }

        protected override ReadResult Read(CustomField field, StreamReader reader)
        {
            // Being local, this is -1 at the start of each call and 0 for the one line that call
            // reads. The SimpleDropdown test in the length check below therefore holds on every
            // line.
            Int32 _rowIndex = -1;

            // Starts as an unsuccessful, non-final row with no value, and each branch sets only
            // what differs. The caller saves a non-null value, records an error for Success false
            // without EndOfFile, and stops on EndOfFile.
            ReadResult _result = new ReadResult
            {
                CustomFieldValue = null,
                EndOfFile = false,
                IsEmpty = false,
                Success = false
            };

            try
            {
                // Peek returning -1 means nothing is left, so EndOfFile ends the caller's loop. No
                // error is recorded, because the caller only counts a failure when EndOfFile is
                // false.
                if (reader.Peek() == -1)
                {
                    this._logger.AddLine("Reached end of file.", PATaskLoggerMessageType.Information);
                    _result.EndOfFile = true;
                }
                else
                {
                    CustomFieldValue _customFieldValue = null;
                    _rowIndex++;

                    // Grab the line and extract the data.
                    string _file = reader.ReadLine();

                    this._logger.AddLine("Parsing file=[" + _file + "]");

                    // A blank or whitespace-only line is skipped quietly: Success true with no
                    // value means the caller neither saves nor records an error.
                    if (_file.Trim() != String.Empty)
                    {
                        string[] _entry = Utils.CSVParser.ParseCSVString(_file, this._delimiterCharacter, this._escapeCharacter);

                        // Validate the leading column, it should be a column containing the numeric value which defines the data
                        // type of the entry.
                        Int32 _formatId = 0;

                        // A bad first column returns the row with Success false, so besides this
                        // message the caller also records the line as unreadable and reads on.
                        if (!TryParseRequiredColumn<Int32>(_entry, 0, "entry type", out _formatId))
                        {
                            this._logger.AddLine("First column is required and must identify the entry type.", PATaskLoggerMessageType.Exception);
                            this._errors.Add("! Current field identifier is on line " + this.CurrentRow + " and is either malformed or unspecified.");

                            return _result;
                        }

                        // Upon retrieval of the initial data layout, perform a sanity check now.
                        PACustomFieldType _formatType = (PACustomFieldType)_formatId;
                        
                        this._logger.AddLine(String.Format("Line expected as field type {0}, parsed as {1}", field.FieldType, _formatType));
                        
                        // If the configured custom field has a field type of a Linked Multi-Select and the
                        // line's content type isn't the same type, then this is not the file we're looking for.
                        if (field.FieldType == PACustomFieldType.Linked && _formatType != field.FieldType)
                        {
                            // On a Linked field every row must carry the Linked type in column 0.
                            // A row of any other type is returned unsuccessful and counted as
                            // unreadable, but reading continues with the next line.
                            this._logger.AddLine(
                                "MultiSelectLinkedList is configured for this custom field, which requires a corresponding entry type on every line! The file provided does not contain the required format!",
                                PATaskLoggerMessageType.Error);
                            return _result;
                        }

                        Int32 _rowAt = 0;

                        this._logger.AddLine(String.Format("Entry has {0} elements", _entry.Length));

                        // Lets validate the entry length..
                        // first... if this is the first row of single select field, then let it pass
                        // second, if this is a value row, check the length is 3
                        // otherwise, don't let it pass
                        if (!(_rowIndex==0 && field.FieldType == PACustomFieldType.SimpleDropdown) &&
                            !
                            (
                              (_formatType == PACustomFieldType.Linked
                               && _entry.Length == 3
                              )
                              || 
                              (_formatType != PACustomFieldType.Linked)
                             )
                         )
                        {
                            // The enclosing block is entered only when the field isn't a
                            // SimpleDropdown and the row's type is Linked with a column count
                            // other than 3. For example, a 4-column Linked row on a Linked field
                            // reaches here and the subclass decides; a rejected row is returned
                            // with IsEmpty set and Success false.
                            if(!EntryHasCorrectFieldCount(_formatType, _entry.Length))
                            {
                                this._logger.AddLine("Entry has malformed detail, it was parsed as (", PATaskLoggerMessageType.Exception);

                                for (Int32 _i = 0, _t = _entry.Length; _i < _t; ++_i)
                                    this._logger.AddLine((_i == _entry.Length - 1 ? _entry[_i] : _entry[_i] + ", "), PATaskLoggerMessageType.Exception);

                                this._logger.AddLine(")", PATaskLoggerMessageType.Exception);

                                _result.EndOfFile = false;
                                _result.IsEmpty = true;
                                _result.Success = false;

                                return _result;
                            }
                        }

                        // Read through the column list of the specific entry.
                        do
                        {
                            // Column 0 was already taken as the entry type, so work starts at
                            // column 1. The loop advances one column per pass until a value is
                            // found or the row is marked empty.
                            if (_rowAt != 0)
                            {
                                Int32 _fieldId = -1;
                                // A malformed field ID leaves the column loop with EndOfFile set.
                                // Success is then set true after the loop with no value, so the
                                // caller adds nothing further and stops reading this file.
                                if (!TryParseRequiredColumn<Int32>(_entry, _rowAt, "field ID", out _fieldId)) { this._errors.Add(" => Current entry malformed on field id [" + _rowAt + "] on line [" + this.CurrentRow + "]."); _result.EndOfFile = true; _result.Success = false; break; }

                                switch (_rowAt)
                                {
                                    case 1:
                                        // For non-Linked fields column 1 decides the row: either a
                                        // value is parsed or IsEmpty is set, and both end the
                                        // loop. Column 2 is therefore reached only for Linked
                                        // fields.
                                        if (field.FieldType != PACustomFieldType.Linked)
                                        {
                                            CustomFieldValue _value = null;

                                            if (!TryParseValue(_entry, _fieldId, _formatType, out _value) || _value == null)
                                            {
                                                this._logger.AddLine("Unable to parse value for [" + field.Caption + "] on line " + this.CurrentRow + ".");

                                                _result.IsEmpty = true;
                                            }
                                            else
                                            {
                                                this._logger.AddLine("Parsed custom field value. Code=" + _value.Code + ", Description=" + _value.Description, PATaskLoggerMessageType.Information);

                                                // FieldId is forced to the imported field, whatever
                                                // ID the row's column 1 holds.
                                                _value.FieldId = field.FieldId;
                                                _customFieldValue = _value;
                                            }
                                        }
                                        break;

                                    // Linked multi-select entries only; any other configured field type is not supported here.
                                    case 2:
                                        {
                                            if (field.FieldType != PACustomFieldType.Linked) throw new NotSupportedException("Modifications?");

                                            Int32 _valueFieldId = -1;
                                            // The value field ID is read from the column named by
                                            // PA5LinkedMSDDFields.LinkedMSDDEntryValueFieldID, not
                                            // from the current column.
                                            if (!TryParseRequiredColumn(_entry, (Int32)PA5LinkedMSDDFields.LinkedMSDDEntryValueFieldID, "value field ID", out _valueFieldId)) { this._errors.Add(" => Current entry malformed on value field id [" + PA5LinkedMSDDFields.LinkedMSDDEntryValueFieldID + "] on line [" + this.CurrentRow + "]."); _result.EndOfFile = true; _result.Success = false; break; }

                                            // Attempt to read the value, otherwise fall back to reading it as a parent value.
                                            CustomFieldValue _value = null;
                                            // A blank column 2 or a failed child parse falls back
                                            // to reading the row as a parent value, built with the
                                            // value field ID. The parent is returned in
                                            // CustomFieldValue, so the base importer saves both
                                            // kinds the same way.
                                            if (String.IsNullOrWhiteSpace(_entry[_rowAt]) || !TryParseValue(_entry, _fieldId, _formatType, out _value) || _value == null)
                                            {
                                                // If it can't read a value then it's assuming this is a parent entry to be created.
                                                CustomFieldValue _parentValue = null;
                                                if (!TryParseParentValue(_entry, _valueFieldId, _formatType, out _parentValue) || _parentValue == null)
                                                    this._logger.AddLine("Unable to parse entry as a child custom field or a/a parent custom field on line " + this.CurrentRow + ".");
                                                else
                                                {
                                                    this._logger.AddLine("Created custom field value as parent [" + _parentValue.Code + "]", PATaskLoggerMessageType.Information);

                                                    _parentValue.FieldId = field.FieldId;
                                                    _customFieldValue = _parentValue;
                                                }
                                            }
                                            else
                                            {
                                                this._logger.AddLine("Parsed custom field value");

                                                _value.FieldId = field.FieldId;
                                                _customFieldValue = _value;
                                            }
                                        }
                                        break;
                                }

                                // Parsing of the row's columns ends once a value exists or the row
                                // has been marked empty.
                                if (_customFieldValue != null || _result.IsEmpty) break;
                            }

                            _rowAt++;
                        } while (true);

                        // The value found, or null, is handed back. Success is cleared again just
                        // below only when the row was marked empty, which makes the caller record
                        // the line as unreadable.
                        _result.Success = true;
                        _result.CustomFieldValue = _customFieldValue;
                    }
                    else
                    {
                        _result.Success = true;
                        _result.EndOfFile = false;
                        _result.IsEmpty = true;

                        return _result;
                    }

                    // If no entry was returned, the row failed to parse; reading continues.
                    if (_result.IsEmpty) _result.Success = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception while reading or parsing yields a null result. The caller then
                // returns Failed and abandons the rest of this file, and the base importer moves
                // on to the next collected file.
                this._errors.Add("An error occurred while attempting to read the file. There was no recovery possible from this point." + Environment.NewLine + ex.Message);
                this._logger.AddLine("An error occurred reading the file.", PATaskLoggerMessageType.Exception);
                this._logger.AddLine(ex);

                _result = null;
            }

            return _result;
        }

        #endregion
    }
}
