using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;
namespace BrareTra.RALNOTEC.JobExport {
    /// <summary>
    /// An export column adds formatting settings (justification, padding character, width,
    /// fixed-width flag) and dummy-column state to the base job column.
    /// </summary>
    public class JobExportColumn : JobColumn {
        /// <summary>
        /// The column the exported jobs are sorted by when no column sorts them: the job's id, which the
        /// job search selects on every row.
        /// </summary>
        public static JobExportColumn DefaultSorting => new JobExportColumn { ColumnKey = JobQueryBuilder.JobColumnService.InternalColumnName, SortDirection = PASortDirection.Ascending };

        /// <summary>
        /// Creates a new dummy-type column.
        /// </summary>
        public static JobExportColumn CreateDummyColumn() {
            // A dummy column holds no job value, so the fixed-width exporter writes its DummyText
            // padded to Width.
            return new JobExportColumn {
                IsDummyColumn = true,
                Justification = PAJustificationType.Left,
                Padding = ' ',
                SortDirection = PASortDirection.None,
                ColumnType = PAColumnType.String,
                Width = 15
            };
        }

        /// <summary>
        /// Creates a JobExportColumn instance from the specified source JobColoumn.
        /// </summary>
        public static JobExportColumn CreateFromJobColumn(JobColumn source) {
            // Only the identity, sort and aggregation settings are copied from the source;
            // formatting always resets to left justification, space padding and width 15, and
            // HeaderText, DummyText and IsFixedWidth are left at their defaults.
            return new JobExportColumn {
                AggregationType = source.AggregationType,
                ColumnKey = source.ColumnKey,
                DisplayName = source.DisplayName,
                CustomFieldId = source.CustomFieldId,
                SortDirection = source.SortDirection,
                ColumnType = source.ColumnType,

                Justification = PAJustificationType.Left,
                Padding = ' ',
                Width = 15,
            };
        }

        /// <summary>
        /// Both flags are also false by default; setting them here keeps that explicit for columns
        /// built through the factories.
        /// </summary>
        public JobExportColumn() {
            // default pretty much everything to false

            IsDummyColumn = false;
            IsFixedWidth = false;
        }

        private string headerText;

        /// <summary>
        /// Gets or sets the text string used for the header (if included by the exporter)
        /// </summary>
        public string HeaderText {
            get { return headerText; }
            set {
                if (value != headerText) {
                    headerText = value;
                }
            }
        }

        private bool isDummyColumn;

        public bool IsDummyColumn {
            get { return isDummyColumn; }
            set {
                if (value != isDummyColumn) {
                    isDummyColumn = value;
                }
            }
        }

        private string dummyText;

        /// <summary>
        /// Gets or sets the dummy text value of this column.
        /// </summary>
        public string DummyText {
            get { return dummyText; }
            set {
                if (value != dummyText) {
                    dummyText = value;
                }
            }
        }

        private PAJustificationType justification;

        /// <summary>
        /// Gets or sets the justification of this column for formatting purposes. 
        /// </summary>
        public PAJustificationType Justification {
            get { return justification; }
            set {
                if (value != justification) {
                    justification = value;
                }
            }
        }

        /// <summary>
        /// Nullable so a column can leave padding unset; the fixed-width exporter then falls back
        /// to a space.
        /// </summary>
        private char? padding;

        /// <summary>
        /// Gets or sets the padding value to use when padding the value string in fixed width exporters. 
        /// </summary>
        public char? Padding {
            get { return padding; }
            set {
                if (value != padding) {
                    padding = value;
                }
            }
        }

        /// <summary>
        /// The fixed-width exporter pads a shorter value to Width and cuts a longer one to Width;
        /// a negative width makes PadRight throw.
        /// </summary>
        private int width;

        /// <summary>
        /// Gets or sets the width of the column for formatting of fixed-width exports.
        /// </summary>
        public int Width {
            get { return width; }
            set {
                if (value != width) {
                    width = value;
                }
            }
        }

        /// <summary>
        /// The column's width (Width), as the fixed-width formatting reads it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Size => Width;
        
        private bool isFixedWidth;

        /// <summary>
        /// Gets or sets a flag indicating whether or not this column's data is fixed-width for use in fixed-width exporters.
        /// </summary>
        public bool IsFixedWidth {
            get { return isFixedWidth; }
            set {
                if (value != isFixedWidth) {
                    isFixedWidth = value;
                }
            }
        }
        
        /// <summary>
        /// The kind of value the column holds (ColumnType), which decides how it is formatted.
        /// </summary>
        public PAColumnType ColumnDataType() {
            return ColumnType;
        }

        /// <summary>
        /// The name of the field the job search returns this column's value under on the given
        /// database: its column key.
        /// </summary>
        public string DatabaseField(SQLServerVersion version) {
            return ColumnKey;
        }

        /// <summary>
        /// Validates the column.
        /// </summary>
        public override ValidateResult Validate() {
            // No column-specific checks are made; the result always carries no errors added here.
            var validate = new ValidateResult();
            
            return validate;
        }
    }
}
