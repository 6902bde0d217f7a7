using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;
using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.ImportExport;

namespace BrareTra.RALNOTEC.JobExport
{
    /// <summary>
    /// File-based exporter: streams matching jobs to the destination, formats each row, and lets
    /// subclasses write each entry and any header or footer.
    /// </summary>
    public abstract class BaseJobFileExporter : BaseJobExporter, IFileExporter
    {
        /// <summary>
        /// Returning false stops the export and marks the task Failed; rows already written stay in
        /// the output.
        /// </summary>
        protected abstract bool WriteJobEntry(StreamWriter writer, IPATaskConcierge concierge, List<string> formattedValues);
        //
        // Instance fields and properties
        //
        private string _filename;
        public IFileExportDestination DeliverTo
        {
            // Null when the destination does not implement IFileExportDestination.
            get { return base.Destination as IFileExportDestination; }
        }

        //
        // Instance methods
        //
        public void Cleanup()
        {
            // The written file stays in the task's working folder with the task's other files.
            // (The accounting-run purge of another version, PurgeAccountingRun with its
            // IncludedJobsOnly/IncludeBillingInformation criteria, is in no part.)
        }

        /// <summary>
        /// Any exception from the export is logged and turned into a Failed result instead of being
        /// rethrown; the written file is delivered to the destination.
        /// </summary>
        public async override Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            PATaskResultState state;

            try
            {
                // The export is synchronous, blocking I/O, so it runs on a pool thread;
                // ConfigureAwait(false) avoids resuming on the request context.
                ExportFileResult exportResult = await Task.Run(() => this.PerformExport(concierge)).ConfigureAwait(false);

                var delivered = await this.DeliverTo.DeliverAsync(exportResult, concierge).ConfigureAwait(false);
                if (!delivered.Success)
                    exportResult.TaskResultState = PATaskResultState.Failed;
                state = exportResult.TaskResultState;
            }
            catch (Exception ex)
            {
                concierge.LogException(ex);

                state = PATaskResultState.Failed;
            }

            PATaskResult result = new PATaskResult();

            result.State = state;
            result.StartTime = concierge.TaskStarted;
            // EndTime uses local time, unlike any UTC value the concierge may hold for
            // TaskStarted.
            result.EndTime = DateTime.Now;

            return result;
        }

        public ExportFileResult PerformExport(IPATaskConcierge concierge)
        {
            // The file is written in the task's working folder; ExecuteAsync delivers it.
            string outputFile = Path.Combine(concierge.WorkingPath, this.OutputFilename);

            // The file is written in the exporter's encoding (FileEncoding).
            using (StreamWriter writer = new StreamWriter(outputFile, false, this.FileEncoding))
            {
                this.WriteDocumentStart(writer);

                var result = this.performExportInternal(writer, concierge);
                result.Deliverables = new List<string> { outputFile };
                return result;
            }
        }

        // 
        // Both of these method are ready to be overridden if a child class
        // needs write content before/after the for... loop line writes
        // with the WriteJobLine() calls.
        //
        protected virtual void WriteDocumentEnd(StreamWriter writer)
        {
        }

        protected virtual void WriteDocumentStart(StreamWriter writer)
        {
        }

        /// <summary>
        /// The encoding the file is written in: the system's default code page
        /// (Encoding.GetEncoding(0)) unless the exporter has its own.
        /// </summary>
        protected virtual Encoding FileEncoding
        {
            get { return Encoding.GetEncoding(0); }
        }

        /// <summary>
        /// A stored date and time (UTC) as the file shows it: local time, unless the exporter
        /// writes another. ToLocalTime treats an Unspecified-kind value as UTC.
        /// </summary>
        protected virtual DateTime ToExportTime(DateTime stored)
        {
            return stored.ToLocalTime();
        }

        /// <summary>
        /// The name of the file the export writes (OutputFilename).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string FileName
        {
            get { return this.OutputFilename; }
        }

        protected virtual string OutputFilename
        {
            get
            {
                switch (this.ExporterType)
                {
                    case PAJobExporterType.StringDelimited:
                        return "job.csv";

                    case PAJobExporterType.FixedWidth:
                        return "job.txt";

                    case PAJobExporterType.Xml:
                        return "job.xml";
                }

                return null;
            }
        }

        private ExportFileResult performExportInternal(StreamWriter writer, IPATaskConcierge concierge)
        {
            ExportFileResult result = new ExportFileResult();
            int currentJob = 0;
            int totalJobs = 0;
            PATaskResultState rs = PATaskResultState.Completed;

            // The reader holds the query open while rows stream, so the using block releases it
            // even when WriteJobEntry fails partway.
            using (JobReportingDataReader rdr = new JobReportingDataReader(this._jobSearchService, this.SearchCriteria, this.Columns))
            {
                totalJobs = rdr.TotalJobs;
                result.TotalJobs = totalJobs;
                concierge.Logger.Event("Jobs to export: {0}", totalJobs);

                // Iterate through jobs in archive
                while (rdr.Read())
                {
                    List<string> formattedValues = new List<string>();

                    foreach (var column in this.Columns)
                    {
                        // Values are looked up by the column's database field name, so each column
                        // must map to a field the reader returned.
                        var rv = rdr[column.DatabaseField(SQLServerVersion.RALNOTEC)];

                        // Produce value based on what data type this value is
                        PAColumnType dataType = column.ColumnDataType();
                        string value = string.Empty;

                        switch (dataType)
                        {
                            case PAColumnType.Bool:
                                // Formatting of boolean values (destined for display in end job export file)
                                // are as follows:

                                // The database field is nullable, so when we read a row we need to take into
                                // account that it may not hold a value.

                                if ((rv as bool?).HasValue == true)
                                {
                                    if ((rv as bool?).Value == true)
                                        value = "Yes";
                                    else
                                        value = "No";
                                }
                                else
                                {
                                    value = "< not set >";
                                }
                                break;


                            case PAColumnType.LocalDate:
                                // For dates, we use the DateTime.ToString(string) with the user's selected
                                // format for date display.
                                if (rv != DBNull.Value)
                                {
                                    // Values are assumed to be stored in UTC (ToExportTime).
                                    DateTime d = this.ToExportTime((DateTime)rv);

                                    value = d.ToString(this.DateFormat);
                                }
                                break;


                            case PAColumnType.DateTime:
                                // As above, with Date types, we need to be wary of missing values, as the base datatype is nullable.
                                if ((rv as DateTime?).HasValue == true)
                                {
                                    DateTime? d = this.ToExportTime((rv as DateTime?).Value);

                                    value = d.Value.ToString(this.DateFormat + " " + this.TimeFormat);
                                }
                                else
                                {
                                    value = "";
                                }

                                break;

                            case PAColumnType.Decimal:
                            case PAColumnType.Cost:

                                // Goes through text and TryParse, so unparsable or null values
                                // yield an empty field; this assumes ToString and Parse use the
                                // same culture.
                                string rvVal = rv.ToString();

                                decimal decVal = 0.0M;

                                if (decimal.TryParse(rvVal, out decVal))
                                {
                                    if (this.DecimalPlaces > 0)
                                    {
                                        string decPlaces = new string('0', this.DecimalPlaces);

                                        // Rounds or pads to exactly DecimalPlaces digits: with 2,
                                        // 3.14159 gives "3.14" and 5 gives "5.00".
                                        value = decVal.ToString("0." + decPlaces);
                                    }
                                    else
                                    {
                                        // With zero places the decimal keeps its own scale, so
                                        // 2.50 stays "2.50" and is not rounded.
                                        value = decVal.ToString();
                                    }
                                }
                                break;
                            default:
                                if (rv != DBNull.Value)
                                    value = rv.ToString();
                                break;
                        }

                        // Apply formatting and filtering to this string value.
                        string formattedValue = this.FormatValue(column, value);

                        // Add to our list of formatted values.
                        formattedValues.Add(formattedValue);
                    }

                    // We now have our formatted values! Write the job line.
                    if (WriteJobEntry(writer, concierge, formattedValues) == false)
                    {
                        rs = PATaskResultState.Failed;
                        // Stops at the first failed entry; WriteDocumentEnd still runs after the
                        // loop, so the document is closed.
                        break;
                    }

                    currentJob++;
                    // Progress is a 0 to 1 fraction; totalJobs is 0 only when no rows are read, so
                    // the division never runs on zero.
                    concierge.UpdateStatus((Single)currentJob / (Single)totalJobs);
                }
            }

            // The footer is written even after a failure, so output such as XML stays closed
            // properly.
            this.WriteDocumentEnd(writer);

            result.TaskResultState = rs;

            return result;
        }
    }
}
