using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using System;
using System.Collections.Generic;
using System.IO;
namespace BrareTra.RALNOTEC.JobExport {
    /// <summary>
    /// Writes each job as one line made by joining the already padded column values with no
    /// separator between them.
    /// </summary>
    public class JobFixedWidthFileExporter : BaseJobFileExporter {
        private string customRowDelimiter;

        /// <summary>
        /// Gets or sets the custom line delimiter.
        /// </summary>
        public string CustomRowDelimiter {
            get { return customRowDelimiter; }
            set {
                if (value != customRowDelimiter) {
                    customRowDelimiter = value;
                }
            }
        }
        
        public JobFixedWidthFileExporter() {
        }

        public override PAJobExporterType ExporterType {
            get { return PAJobExporterType.FixedWidth; }
        }

        private PAJobExportRowDelimiterType rowDelimiterType;

        public PAJobExportRowDelimiterType RowDelimiterType {
            get { return rowDelimiterType; }
            set {
                if (value != rowDelimiterType) {
                    rowDelimiterType = value;
                }
            }
        }

        #region BaseJobFileExporter Overrides & Protected Methods

        /// <summary>
        /// Overridden to add padding support.
        /// </summary>
        protected override string FormatValue(JobExportColumn column, string value) {
            // Dummy columns ignore the incoming value and write their DummyText.
            if (column.IsDummyColumn) {
                // Example: "ID" with Width 6 and no padding set gives "ID    ".
                value = (column.DummyText ?? string.Empty).PadRight(column.Width, column.Padding ?? ' ');
            } else {
                // A null value becomes an empty string, so a width-15 column still takes 15
                // characters on the line.
                value = (value ?? string.Empty).PadRight(column.Width, column.Padding ?? ' ');
                if (value.Length > column.Width) value = value.Substring(0, column.Width);
            }

            return base.FormatValue(column, value);
        }
        #endregion

        #region Base Worker Overrides
        protected override bool WriteJobEntry(StreamWriter writer, IPATaskConcierge concierge, List<string> formattedValues) {
            // The row ends with CustomRowDelimiter (Custom), the type's CR, LF or CR-LF, or with
            // None the writer's own newline.
            writer.Write(string.Join("", formattedValues));
            if (RowDelimiterType == PAJobExportRowDelimiterType.Custom)
                writer.Write(CustomRowDelimiter);
            else if (RowDelimiterType != PAJobExportRowDelimiterType.None)
                writer.Write(RowDelimiterType.GetAttribute<PADecodeAttribute>().Decode);
            else
                writer.WriteLine();

            return true;
        }
        #endregion

        /// <summary>
        /// Validate the task is in a spec-worthy state. 
        /// </summary>
        public override ValidateResult Validate() {
            var validate = base.Validate();

            // ExporterType is fixed by the override, so this check only fails if a subclass
            // overrides it again.
            if (ExporterType != PAJobExporterType.FixedWidth) {
                validate.AddError("Job ExporterType was set incorrectly.");
            }

            return validate;
        }
    }
}
