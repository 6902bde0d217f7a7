namespace BrareTra.RALNOTEC.JobExport
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;

    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Tasks;

    /// <summary>
    /// The string delimited file exporter.
    /// </summary>
    public class JobStringDelimitedFileExporter : BaseJobFileExporter
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the custom row delimiter.
        /// </summary>
        public string CustomRowDelimiter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether delimiter on row end.
        /// </summary>
        public bool DelimiterOnRowEnd { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether delimiter on row start.
        /// </summary>
        public bool DelimiterOnRowStart { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether escape fields.
        /// </summary>
        public bool EscapeFields { get; set; }

        /// <summary>
        /// Gets the exporter type.
        /// </summary>
        public override PAJobExporterType ExporterType => PAJobExporterType.StringDelimited;

        /// <summary>
        /// Gets or sets the field delimiter.
        /// </summary>
        public string FieldDelimiter { get; set; }

        /// <summary>
        /// Gets or sets the row delimiter type.
        /// </summary>
        public PAJobExportRowDelimiterType JobExportRowDelimiterType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether strip duplicated delimiters.
        /// </summary>
        public bool StripDuplicatedDelimiters { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether write column headers.
        /// </summary>
        public bool WriteColumnHeaders { get; set; }

        /// <summary>
        /// The name of the encoding the file is written in (utf-8, …); empty for the system's
        /// default code page.
        /// </summary>
        public string CharacterSet { get; set; }

        /// <summary>
        /// The longest line (or field, with BreakColumnAfterMaxLength) written, in characters;
        /// 0 for no limit.
        /// </summary>
        public int MaxLineLength { get; set; }

        /// <summary>
        /// A row longer than MaxLineLength goes on over several lines, broken between fields.
        /// </summary>
        public bool BreakLineAfterMaxColumnCount { get; set; }

        /// <summary>
        /// A field longer than MaxLineLength is cut at that length.
        /// </summary>
        public bool BreakColumnAfterMaxLength { get; set; }

        /// <summary>
        /// The character between a number's whole and decimal part.
        /// </summary>
        public PADecimalDelimiter DecimalDelimiter { get; set; }

        /// <summary>
        /// Dates and times are written in UTC, as stored, not in local time.
        /// </summary>
        public bool DateTimeToUniversalTime { get; set; }

        #endregion

        #region  Public Methods and Operators

        /// <summary>
        /// Validate the Exporters configuration.
        /// </summary>
        /// <returns>
        /// Returns a <see cref="ValidateResult"/>.
        /// </returns>
        public override ValidateResult Validate()
        {
            // Starts from the base checks so that errors from both levels are collected into a
            // single result.
            var result = base.Validate();

            if (this.JobExportRowDelimiterType == PAJobExportRowDelimiterType.Custom)
            {
                // Whitespace counts as missing here, so a custom delimiter made only of spaces or
                // tabs is rejected.
                if (string.IsNullOrWhiteSpace(this.CustomRowDelimiter))
                {
                    result.AddError("No custom row delimiter specified!", "CustomRowDelimiter");
                }
            }

            // An empty field delimiter is rejected, while whitespace such as a tab is accepted.
            if (string.IsNullOrEmpty(this.FieldDelimiter))
            {
                result.AddError("No field delimiter specified!", "FieldDelimiter");
            }

            return result;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The CharacterSet's encoding, else the system's default code page.
        /// </summary>
        protected override Encoding FileEncoding
        {
            get { return string.IsNullOrEmpty(this.CharacterSet) ? base.FileEncoding : Encoding.GetEncoding(this.CharacterSet); }
        }

        /// <summary>
        /// With DateTimeToUniversalTime, dates and times are written in UTC, as stored.
        /// </summary>
        protected override DateTime ToExportTime(DateTime stored)
        {
            if (!this.DateTimeToUniversalTime)
            {
                return base.ToExportTime(stored);
            }

            return stored.Kind == DateTimeKind.Local ? stored.ToUniversalTime() : DateTime.SpecifyKind(stored, DateTimeKind.Utc);
        }

        /// <summary>
        /// Custom logic for formatting jobs processed by the exporter.
        /// </summary>
        /// <param name="column">
        /// The column.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// Returns a formatted string
        /// </returns>
        protected override string FormatValue(JobExportColumn column, string value)
        {
            var dataType = column.ColumnDataType();
            if (this.DecimalDelimiter != PADecimalDelimiter.Period && (dataType == Models.Enums.PAColumnType.Decimal || dataType == Models.Enums.PAColumnType.Cost))
            {
                value = value.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, this.DecimalDelimiter.GetAttribute<PADecodeAttribute>().Decode);
            }

            if (this.BreakColumnAfterMaxLength && this.MaxLineLength > 0 && value.Length > this.MaxLineLength)
            {
                value = value.Substring(0, this.MaxLineLength);
            }

            if (this.EscapeFields)
            {
                // Embedded quotes are doubled, so a"b becomes "a""b". An empty or whitespace value
                // is still wrapped, giving "".
                value = string.IsNullOrWhiteSpace(value)
                            ? value
                            : value.Replace("\"", "\"\"");
                value = $"\"{value}\"";
            }

            // Quoting happens before the base formatting is applied, so the base sees the already
            // quoted value.
            return base.FormatValue(column, value);
        }

        /// <summary>
        /// Write the column header for the document.
        /// </summary>
        /// <param name="writer">
        /// The writer.
        /// </param>
        protected override void WriteDocumentStart(StreamWriter writer)
        {
            if (this.WriteColumnHeaders)
            {
                var columnHeaders = new List<string>();
                foreach (var column in this.Columns)
                {
                    // Headers are escaped here rather than through FormatValue, so the base
                    // formatting is not applied to column names.
                    var escapedColumnName = column.DisplayName;
                    if (this.EscapeFields)
                    {
                        escapedColumnName = escapedColumnName.Replace("\"", "\"\"");
                        escapedColumnName = $"\"{escapedColumnName}\"";
                    }

                    columnHeaders.Add(escapedColumnName);
                }

                // The header row passes a null concierge, so WriteJobEntry must not depend on it.
                this.WriteJobEntry(writer, null, columnHeaders);
            }
        }

        /// <summary>
        /// Write the job information to the document.
        /// </summary>
        /// <param name="writer">
        /// The writer.
        /// </param>
        /// <param name="concierge">
        /// The concierge.
        /// </param>
        /// <param name="formattedValues">
        /// The formatted values.
        /// </param>
        /// <returns>
        /// Returns a bool
        /// </returns>
        protected override bool WriteJobEntry(StreamWriter writer, IPATaskConcierge concierge, List<string> formattedValues)
        {
            // With no field delimiter, nothing is written for the row, not even the row delimiter,
            // yet success is still reported.
            if (this.FieldDelimiter == null)
            {
                return true;
            }

            var row = new StringBuilder();
            if (this.DelimiterOnRowStart)
            {
                row.Append(this.FieldDelimiter);
            }

            for (var i = 0; i < formattedValues.Count; i++)
            {
                // A value that would take the line past MaxLineLength starts a new line: the line so
                // far is written and ended with the row delimiter.
                if (this.BreakLineAfterMaxColumnCount && this.MaxLineLength > 0 && row.Length > 0
                    && row.Length + formattedValues[i].Length > this.MaxLineLength)
                {
                    writer.Write(row.ToString());
                    this.WriteRowDelimiter(writer);
                    row.Clear();
                }

                row.Append(formattedValues[i]);

                // The trailing delimiter is dropped after the last value unless DelimiterOnRowEnd
                // is set. With values a and b and ";" this gives a;b, or a;b; when the flag is
                // set.
                if (this.DelimiterOnRowEnd == false && i == formattedValues.Count - 1)
                {
                    break;
                }

                // With stripping on, a delimiter is skipped when the row already ends with one.
                // For example, a value that itself ends in ";" does not get a second ";".
                if (this.StripDuplicatedDelimiters == false || row.ToString().EndsWith(this.FieldDelimiter) == false)
                {
                    row.Append(this.FieldDelimiter);
                }
            }

            writer.Write(row.ToString());
            // The row delimiter is written even for an empty value list, so every call ends a
            // line.
            this.WriteRowDelimiter(writer);
            return true;
        }

        /// <summary>
        /// Write the row delimiter to the document.
        /// </summary>
        /// <param name="writer">
        /// The writer.
        /// </param>
        private void WriteRowDelimiter(StreamWriter writer)
        {
            if (this.JobExportRowDelimiterType == PAJobExportRowDelimiterType.Custom)
            {
                writer.Write(this.CustomRowDelimiter);
            }
            else if (this.JobExportRowDelimiterType != PAJobExportRowDelimiterType.None)
            {
                // CR, LF or CR-LF, as the type decodes.
                writer.Write(this.JobExportRowDelimiterType.GetAttribute<PADecodeAttribute>().Decode);
            }
            else
            {
                // None falls back to the writer's NewLine.
                writer.WriteLine();
            }
        }

        #endregion
    }
}
