/*
 * Parses one delimited line of a PA4-layout file into a custom field value.
 * CsvCustomFieldImporter.Read first checks the column count for the field's type and reads the ID
 * from column 0. It then calls TryParseValue and, for fields that can have a parent,
 * TryParseParentValue. Number rows carry a name and an optional price. String and select rows take
 * their value from column 1 and an optional parent from column 3.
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
    public class PA4CustomFieldValuesFileImporter : CsvCustomFieldImporter
    {
        /// <summary>
        /// Price used when the price column has no value.
        /// </summary>
        private const decimal DefaultPrice = 100.0M;

        public PA4CustomFieldValuesFileImporter() {}
        public PA4CustomFieldValuesFileImporter(ICustomFieldService customFieldService) : base(customFieldService) { }
        public override PACustomFieldImporterType ImportType => PACustomFieldImporterType.PA4;

        /// <summary>
        /// Only number, string and select types pass, so through Read the two parse methods below
        /// never see any other type.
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
                    // ID, Name, Value, Parent Value
                    return fieldCount == 3 || fieldCount == 4;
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
                    // Read calls this only when the field reports that it can have a parent, and
                    // Read does not catch the exception, so it propagates out of the read.
                    throw new Exception("Tried to get parent value for Number field.");
                case PACustomFieldType.STRING:
                    // A three-column row has no index 3, so the parent text becomes null instead
                    // of failing.
                    if (!TryParseOptionalColumn<string>(entry, 3, "PARENT", out string stringVal))
                        return false;
                    value = new CustomFieldStringValue(fieldId, stringVal);
                    return true;
                case PACustomFieldType.SELECT:
                    if (!TryParseOptionalColumn<string>(entry, 3, "PARENT", out string selectParentVal))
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
                    if (!TryParseOptionalColumn<decimal>(entry, 2, "PRICE", out decimal numberVal, DefaultPrice))
                        break;
                    value = new CustomFieldNumberValue(fieldId, entry[1], numberVal);
                    return true;
                case PACustomFieldType.STRING:
                    // Column 2 is not read for string rows, so only columns 1 and 3 carry data
                    // here.
                    value = new CustomFieldStringValue(fieldId, entry[1]);
                    return true;
                case PACustomFieldType.SELECT:
                    value = new CustomFieldSelectValue(fieldId, entry[1]);
                    return true;
            }
            // Also reached when a number row's price fails to parse.
            value = null;
            return false;
        }
    }
}
