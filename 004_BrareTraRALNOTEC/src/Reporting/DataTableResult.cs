using System.Data;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// Represents the result class of calling the IReportService method for retrieving tabular report data.
    /// </summary>
    public class DataTableResult : ValidateResult
    {
        #region Properties

        /// <summary>
        /// Returns whether or not the service query operation succeeded.
        /// </summary>
        public new bool Success { get; set; } = true;

        /// <summary>
        /// The rows read, one dictionary per row keyed by column name.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>> DataRows { get; set; } = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>>();

        /// <summary>
        /// The column types of the query that was run, when it names them.
        /// </summary>
        public System.Collections.Generic.List<ReportQueryColumnMetadata> ColumnMetadata { get; set; }

        /// <summary>
        /// Why the query failed (500 and the exception's message when it threw).
        /// </summary>
        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }

        /// <summary>
        /// When the data was read.
        /// </summary>
        public System.DateTime DateCreated { get; set; }

        /// <summary>
        /// The count of cells within the retrieved data table.
        /// </summary>
        public int CellCount { get; set; }

        /// <summary>
        /// Whether or not any cell limit has been reached.
        /// </summary>
        public bool CellLimitReached { get; set; }

        /// <summary>
        /// The datatable result of querying some report.
        /// </summary>
        public DataTable Table { get; set; }

        /// <summary>
        /// The count of records within the result set.
        /// </summary>
        public int RecordCount { get; set; }
        #endregion
    }
}
