/*
 * Pairs a report column key with its column type; both are set once by the constructor and are
 * read-only afterwards, and DataTableResult.ColumnMetadata holds a list of them.
 */
namespace BrareTra.RALNOTEC.Reporting
{
    #region Column Metadata
    public class ReportQueryColumnMetadata
    {
        public ReportQueryColumnMetadata(string reportColumnKey, BrareTra.RALNOTEC.Models.Enums.PAColumnType columnType)
        {
            ReportColumnKey = reportColumnKey;
            ColumnType = columnType;
        }

        #region Properties

        public BrareTra.RALNOTEC.Models.Enums.PAColumnType ColumnType { get; private set; }

        public string ReportColumnKey { get; private set; }

        #endregion

        #region Functions

        /// <summary>
        /// As written, Clone returns null for every instance.
        /// </summary>
        public ReportQueryColumnMetadata Clone() => null;

        #endregion
    }
    #endregion
}
