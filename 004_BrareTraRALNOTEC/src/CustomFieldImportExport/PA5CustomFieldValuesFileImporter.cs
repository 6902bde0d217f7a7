/*
 * Parses one delimited line of a PA5-layout file into a custom field value.
 * CsvCustomFieldImporter.Read checks the column count and reads the ID from column 0. It then
 * calls TryParseValue and, for fields that can have a parent, TryParseParentValue. Every type
 * carries an optional price in column 2 that defaults to 0. Number rows take their name from
 * column 1. String and select rows take their value from column 3 and an optional parent from
 * column 4.
 */
using NLog;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using System;
using System.Linq;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    /// <summary>
    /// A text file reader.  Reads in from csv.
    /// </summary>
    public class PA5CustomFieldValuesFileImporter : CsvCustomFieldImporter
    {
        /// <summary>
        /// Price used when the price column has no value.
        /// </summary>
        private const decimal DefaultPrice = 0.0M;

        private const decimal NoPrice = 0.0M;

        private const decimal FullModifierValue = 100.0M;

        public PA5CustomFieldValuesFileImporter() {}
        public PA5CustomFieldValuesFileImporter(ICustomFieldService customFieldService) : base(customFieldService) { }
        public override PACustomFieldImporterType ImportType => PACustomFieldImporterType.PA5_CSV;

        /// <summary>
        /// Only number, string and select types pass, which keeps other types away from the parse
        /// methods when they are called through Read.
        /// </summary>
        protected override bool EntryHasCorrectFieldCount(PACustomFieldType type, int fieldCount)
        {
            switch (type)
            {
                case PACustomFieldType.NUMBER:
                    // ID, Name, Price
                    return fieldCount == 3;
                case PACustomFieldType.STRING:
                case PACustomFieldType.SELECT:
                    // ID, Name, Price, Value, Parent Value
                    return fieldCount == 4 || fieldCount == 5;
                default:
                    return false;
            }
        }

        protected override bool TryParseParentValue(string[] entry, int fieldId, PACustomFieldType fieldType, out CustomFieldValue value)
        {
            value = null;
            switch (fieldType)
            {
                case PACustomFieldType.NUMBER:
                    // Reached only if a number field reports that it can have a parent; Read does
                    // not catch this exception.
                    throw new Exception("Tried to get parent value for Number field.");
                case PACustomFieldType.STRING:
                    // A four-column row has no index 4, so the parent text becomes null. With a
                    // comma delimiter, a five-column row such as 12,Color,,Red,Blue gives the
                    // parent Blue.
                    if (!TryParseOptionalColumn<string>(entry, 4, "PARENT", out string stringVal))
                        return false;
                    value = new CustomFieldStringValue(fieldId, stringVal);
                    return true;
                case PACustomFieldType.SELECT:
                    if (!TryParseOptionalColumn<string>(entry, 4, "PARENT", out string selectParentVal))
                        return false;
                    value = new CustomFieldSelectValue(fieldId, selectParentVal);
                    return true;
            }

            throw new Exception("Unknown CustomFieldType");
        }

        protected override bool TryParseValue(string[] entry, int fieldId, PACustomFieldType fieldType, out CustomFieldValue value)
        {
            switch (fieldType)
            {
                case PACustomFieldType.NUMBER:
                    // A blank or whitespace price yields 0. Other text goes through
                    // Convert.ChangeType under the current culture, and a failure logs an error
                    // and breaks out to return false.
                    if (!TryParseOptionalColumn<decimal>(entry, 2, "PRICE", out decimal numberVal, DefaultPrice))
                        break;
                    value = new CustomFieldNumberValue(fieldId, entry[1], numberVal);
                    return true;
                case PACustomFieldType.STRING:
                    if (!TryParseOptionalColumn<decimal>(entry, 2, "PRICE", out decimal stringPrice, DefaultPrice))
                        break;
                    // Column 1 is not read here. With a comma delimiter, the row 12,Color,2.5,Red
                    // gives the value Red with price 2.5.
                    value = new CustomFieldStringValue(fieldId, entry[3], stringPrice);
                    return true;
                case PACustomFieldType.SELECT:
                    if (!TryParseOptionalColumn<decimal>(entry, 2, "PRICE", out decimal selectPrice, DefaultPrice))
                        break;
                    value = new CustomFieldSelectValue(fieldId, entry[3], selectPrice);
                    return true;
            }
            // Reached when any price column fails to parse, so Read leaves its result
            // unsuccessful.
            value = null;
            return false;
        }
    }
}
