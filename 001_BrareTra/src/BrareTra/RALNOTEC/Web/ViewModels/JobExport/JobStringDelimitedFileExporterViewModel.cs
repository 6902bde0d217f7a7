using System.Collections.Generic;
using BrareTra.RALNOTEC.JobExport;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport
{
    public class JobStringDelimitedFileExporterViewModel : BaseJobExporterViewModel
    {
        public string FieldDelimiter { get; set; }

        /// <summary>
        /// Required only while RowDelimiterType is Custom, so predefined row delimiters can be
        /// saved with this field left empty.
        /// </summary>
        [RequiredIf("RowDelimiterType", PAJobExportRowDelimiterType.Custom, false, ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.WebResources.JobExport.JobStringDelimitedFileExporter), ErrorMessageResourceName = "RowDelimiterEmptyError")]
        public string CustomRowDelimiter { get; set; }

        public PAJobExportRowDelimiterType RowDelimiterType { get; set; }

        public bool WriteColumnHeaders { get; set; }

        public bool DelimiterOnRowStart { get; set; }

        public bool DelimiterOnRowEnd { get; set; }

        public bool StripDuplicatedDelimiters { get; set; }

        public bool EscapeFields { get; set; }

        // The settings dialog's fields (ASP Exporters/ConfigEdit, StringDelimitedFileEdit), over the
        // settings above where the exporter has them under another name.

        private PAJobExportColumnDelimiterType? _chosenDelimiter;

        /// <summary>
        /// The FieldDelimiter as one of the usual ones, else Other (OtherDelimiter).
        /// </summary>
        public PAJobExportColumnDelimiterType Delimiter
        {
            get
            {
                foreach (PAJobExportColumnDelimiterType type in new[] { PAJobExportColumnDelimiterType.Comma, PAJobExportColumnDelimiterType.Semicolon, PAJobExportColumnDelimiterType.Pipe })
                    if (type.GetAttribute<PADecodeAttribute>().Decode == FieldDelimiter)
                        return type;
                return PAJobExportColumnDelimiterType.Other;
            }
            set
            {
                _chosenDelimiter = value;
                if (value != PAJobExportColumnDelimiterType.Other)
                    FieldDelimiter = value.GetAttribute<PADecodeAttribute>().Decode;
            }
        }

        /// <summary>
        /// The typed FieldDelimiter, taken while Delimiter is Other.
        /// </summary>
        public string OtherDelimiter
        {
            get { return Delimiter == PAJobExportColumnDelimiterType.Other ? FieldDelimiter : string.Empty; }
            set
            {
                if ((_chosenDelimiter ?? Delimiter) == PAJobExportColumnDelimiterType.Other && !string.IsNullOrEmpty(value))
                    FieldDelimiter = value;
            }
        }

        public PATextQualifier TextQualifierChar
        {
            get { return EscapeFields ? PATextQualifier.DoubleQuote : PATextQualifier.None; }
            set { EscapeFields = value == PATextQualifier.DoubleQuote; }
        }

        public PAJobExportRowDelimiterType RowDelimiter
        {
            get { return RowDelimiterType; }
            set { RowDelimiterType = value; }
        }

        public string OtherRowDelimiter
        {
            get { return CustomRowDelimiter; }
            set { CustomRowDelimiter = value; }
        }

        public bool ExportHeaderRow
        {
            get { return WriteColumnHeaders; }
            set { WriteColumnHeaders = value; }
        }

        public bool DropTrailingDelimiter
        {
            get { return !DelimiterOnRowEnd; }
            set { DelimiterOnRowEnd = !value; }
        }

        /// <summary>
        /// How a job's date and time are written: its DateFormat and TimeFormat.
        /// </summary>
        public string DateTimeFormat
        {
            get { return DateFormat + " " + TimeFormat; }
        }

        /// <summary>
        /// The export's DecimalPlaces.
        /// </summary>
        public int DecimalPlace { get; set; }

        /// <summary>
        /// Numbers are written to DecimalPlace places (none: as stored).
        /// </summary>
        public bool FormatAsDecimalNumber
        {
            get { return DecimalPlace > 0; }
        }

        public PADecimalDelimiter DecimalDelimiterChar { get; set; }

        public string CharacterSet { get; set; }

        public int MaxLineLength { get; set; }

        public bool BreakLineAfterMaxColumnCount { get; set; }

        public bool BreakColumnAfterMaxLength { get; set; }

        public bool DateTimeToUniversalTime { get; set; }

        // The page's fields of a job file's handling, notices and source attributes: no exporter
        // here keeps or acts on them, so they show their defaults and are not stored.
        public bool RenameJobFileExtensionToExported { get; set; }

        public bool MoveJobFileToSubDir { get; set; }

        public string SubDirName { get; set; }

        public int DeleteJobFileAfterImportedInDays { get; set; }

        public int DeleteJobFileAfterFailedImportInDays { get; set; }

        public string EmailAddresses { get; set; }

        public string DefaultEmailAddresses { get; set; }

        public int MaximumFailedAttempts { get; set; }

        public bool DateTimeLocalToOffset { get; set; }

        public bool SourceIsSpecificAttribute { get; set; }

        public PASourceMetadataAttribute SourceSpecificAttribute { get; set; }

        public string SourceAttributeXPath { get; set; }

        public PARawDataType DataType { get; set; }

        public string DataFormat { get; set; }

        /// <summary>
        /// The columns the export writes.
        /// </summary>
        public List<JobExportColumnViewModel> Columns { get; set; }

        /// <summary>
        /// The jobs the export writes (its job search's criteria).
        /// </summary>
        public JobSearchCriteriaViewModel Conditions { get; set; }

        /// <summary>
        /// Fixed per view model class, so the exporter type follows from which class is bound and
        /// is never read from form input.
        /// </summary>
        public override PAJobExporterType ExporterType
        {
            get { return PAJobExporterType.StringDelimited; }
        }
    }
}
