using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models.Enums;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobExport
{
    /// <summary>
    /// Base for scheduled job exporters; concrete types supply ExporterType, and the settings here
    /// drive both value formatting and validation.
    /// </summary>
    public abstract class BaseJobExporter : BaseJobExportTask
    {
        #region Instance fields and Properties

        private string _charactersToStrip;
        private List<JobExportColumn> _cols;
        private JobSearchCriteria _searchCriteria;
        private string _dateFmt;
        private int _dp;
        private IExportDestination _destination;
        private bool _isFixedColWidths;
        private bool _isAccountingRun;
        private string _timeFmt;
        private PAJobExportOutputType _outputType;
        private string _exporterName;


        protected JobQueryBuilder.IJobSearchService _jobSearchService;
        protected DataLayer.IJobAccountingRunService _jobAccountingService;
        protected DataLayer.ISettingsRetrieveService _settingsService;


        public string CharactersToStrip
        {
            get { return _charactersToStrip; }
            set { _charactersToStrip = value; }
        }

        public List<JobExportColumn> Columns
        {
            get { return _cols; }
            set { _cols = value; }
        }

        public JobSearchCriteria SearchCriteria
        {
            get { return _searchCriteria; }
            set { _searchCriteria = value; }
        }

        public string DateFormat
        {
            get { return _dateFmt; }
            set { _dateFmt = value; }
        }

        public int DecimalPlaces
        {
            get { return _dp; }
            set { _dp = value; }
        }

        public IExportDestination Destination
        {
            get { return _destination; }
            set { _destination = value; }
        }

        public bool IsFixedColumnWidth
        {
            get { return _isFixedColWidths; }
            set { _isFixedColWidths = value; }
        }

        public bool IsAccountingRun
        {
            get { return _isAccountingRun; }
            set { _isAccountingRun = value; }
        }

        public override bool IsSchedulable
        {
            get
            {
                // All job exporters (job file and job email) are schedulable, by definition.
                return true;
            }
        }

        public PAJobExportOutputType OutputType
        {
            get { return _outputType; }
            set { _outputType = value; }
        }

        /// <summary>
        /// The export's format, stored with its settings; a Placeholder export has no columns to edit.
        /// </summary>
        public PAJobExportExportFormatType ExportFormatType { get; set; }

        public override PATaskClass TaskClass
        {
            get { return PATaskClass.JobExport; }
        }

        public string TimeFormat
        {
            get { return _timeFmt; }
            set { _timeFmt = value; }
        }

        public abstract PAJobExporterType ExporterType { get; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the BaseJobExporter class.
        /// </summary>
        protected BaseJobExporter()
        {
            this._jobSearchService = new JobQueryBuilder.JobSearchService();
        }

        /// <summary>
        /// Initializes a new instance of the BaseJobExporter class.
        /// </summary>
        /// <param name="jobSearchService"></param>
        /// <param name="jobAccountingService"></param>
        /// <param name="settingsService"></param>
        protected BaseJobExporter(JobQueryBuilder.IJobSearchService jobSearchService,
            DataLayer.IJobAccountingRunService jobAccountingService,
            DataLayer.ISettingsRetrieveService settingsService)
        {
            this._jobSearchService = jobSearchService;
            this._jobAccountingService = jobAccountingService;
            this._settingsService = settingsService;
        }

        /// <summary>
        /// Formats a value before it is placed into output. We need to make sure that
        /// values are properly qualified for a variety of file delimiters, as well
        /// as stripping characters that are not supported.
        /// </summary>
        /// <param name="column">The column to which a value belongs.</param>
        /// <param name="value">The value to format.</param>
        /// <returns>Properly escaped/formatted value.</returns>
        protected virtual string FormatValue(JobExportColumn column, string value)
        {
            // We need to make sure values are properly qualified for a variety of
            // file delimiters, as well as stripping characters that are not supported.
            if (string.IsNullOrEmpty(value))
                return this.IsFixedColumnWidth ? string.Empty.PadRight(column.Size) : string.Empty;

            // Replace removes the whole CharactersToStrip string as one sequence, not each
            // character in it; "\r\n" strips only CR-LF pairs, leaving a lone CR or LF.
            if (!string.IsNullOrEmpty(this.CharactersToStrip))
            {
                value = value.Replace(this.CharactersToStrip, string.Empty);
            }

            // If this selected column is supposed to have fixed
            // column widths, we need to do some whitespace padding/truncation
            if (value != null)
            {
                // Padding happens after stripping, so the final width is exact: with Size 5,
                // "abcdefg" becomes "abcde" and "ab" becomes "ab   ".
                if (this.IsFixedColumnWidth)
                {
                    // In fixed-width mode an empty field is output as Size spaces rather than as "".
                    int width = column.Size;

                    if (value.Length > width)
                    {
                        value = value.Substring(0, width);
                    }
                    else
                    {
                        value = value.PadRight(width);
                    }
                }
            }

            return value;
        }

        //
        // Static methods
        // ----------------------------------------------------------------------------
        public static List<PAExportDestinationType> GetValidDestinationTypes(PAJobExporterType type, bool isAccountingRun)
        {
            // CSV, fixed-width and XML files may go to a folder, an FTP server or e-mail; an
            // unlisted type gets null, not an empty list.
            switch (type)
            {
                case PAJobExporterType.FixedWidth:
                case PAJobExporterType.StringDelimited:
                case PAJobExporterType.Xml:
                    return new List<PAExportDestinationType>() {
                        PAExportDestinationType.NetworkFolder,
                        PAExportDestinationType.FtpUpload,
                        PAExportDestinationType.Email,
                    };
            }

            return null;
        }


        /// <summary>
        /// Collects every problem into one result instead of stopping at the first, so all messages
        /// can be shown together.
        /// </summary>
        public override ValidateResult Validate()
        {
            var result = base.Validate();

            // ensure columns assigned
            if (this.Columns == null || !this.Columns.Any())
                result.Add("You must select at least one column to export.", "Columns");

            // Validate dates
            if (string.IsNullOrWhiteSpace(this.DateFormat))
                result.Add("You must select a date format to use for job submission date data.", "DateFormat");

            // Validate time
            if (string.IsNullOrWhiteSpace(this.TimeFormat))
                result.Add("You must select a time format to use for job submission time data.", "TimeFormat");

            // Validate array of valid exporter types
            List<PAJobExporterType> availExporters = new List<PAJobExporterType>() {
                    PAJobExporterType.StringDelimited,
                    PAJobExporterType.FixedWidth,
                    PAJobExporterType.Xml
                };

            // Guards against an ExporterType value outside the three supported kinds.
            if (!availExporters.Contains(this.ExporterType))
                result.Add("Invalid exporter type.", "ExportType");

            // validate destination
            if (this.Destination == null)
            {
                result.Add("You must provide a valid destination for this task.", "Destination");
            }
            else
            {
                // The destination adds its own messages to the same result, so it is only asked
                // when one is set.
                this.Destination.Validate(result);
            }

            return result;
        }
    }
}
