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
        public override bool Success => true;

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
