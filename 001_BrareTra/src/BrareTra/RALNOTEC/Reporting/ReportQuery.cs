using System.Collections.Generic;
using System.Resources;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// Encapsulates a query object to be used in a generating a <see cref="VirtualReport"/>.
    /// </summary>
    public class ReportQuery
    {
        #region Class constructors

        /// <summary>
        /// All fields keep their defaults: lists and strings are null and AllowNoRecords is false.
        /// Assign the lists before enumerating them.
        /// </summary>
        public ReportQuery() {  }
        #endregion

        #region Class properties
        #region Localization data
        /// <summary>
        /// Collection of <see cref="ReportQueryLocalizationItem"/> objects to 
        /// </summary>
        /// <remarks>This collection of localization items contains simple resource keys and the associated complete key used in the database's resource tables.</remarks>
        public List<ReportQueryLocalizationItem> LocalizationData
        {
            // May return null when nothing has been assigned.
            get { return this.localizationData; }
            set { this.localizationData = value; }
        }

        #endregion
        /// <summary>
        /// Gets or sets the collection of <see cref="ReportQueryColumnMetadata"/> objects accompanying the report execution results.
        /// </summary>
        public List<ReportQueryColumnMetadata> ColumnMetadata
        {
            // May return null when nothing has been assigned; each item describes one column of
            // the query results.
            get { return this.columnMetadata; }
            set { this.columnMetadata = value; }
        }

        /// <summary>
        /// Gets/sets the key assigned to the current record, i.e. query name.
        /// </summary>
        public string Key
        {
            get { return this.key; }
            set { this.key = value; }
        }

        /// <summary>
        /// Gets/sets whether a zero result report is permitted for this query.
        /// </summary>
        public bool AllowNoRecords
        {
            // False by default, so a query has to opt in before a report with zero records is
            // permitted.
            get { return this.allowNoRecords; }
            set { this.allowNoRecords = value; }
        }

        /// <summary>
        /// Gets/sets the sql query that will be executed for the report.
        /// </summary>
        public string QueryString
        {
            // Holds SQL text that is executed for the report.
            get { return this.queryString; }
            set { this.queryString = value; }
        }

        /// <summary>
        /// Whether the dates the query returns are shown as they are (UTC) or in the viewer's local time.
        /// </summary>
        public Enums.ReportDateTimeFormat ReportDateTimeFormat { get; set; }

        /// <summary>The query's name in its template, the columns it returns and the filters on them.</summary>
        public string Name { get; set; }
        public List<ReportQueryColumn> Columns { get; set; } = new List<ReportQueryColumn>();
        public List<ReportQueryFilter> Filters { get; set; } = new List<ReportQueryFilter>();
        #endregion

        #region Class methods
        /// <summary>A query without SQL text is invalid.</summary>
        public BrareTra.RALNOTEC.Models.ValidateResult ValidateQuery()
        {
            return new BrareTra.RALNOTEC.Models.ValidateResult(!string.IsNullOrWhiteSpace(QueryString), "the query has no SQL text");
        }

        /// <summary>
        /// Clones the current <see cref="ReportQuery"/> object.
        /// </summary>
        /// <returns></returns>
        public ReportQuery Clone()
        {
            // The lists are new, so adding to the copy's leaves this query's alone; their items are shared.
            return new ReportQuery
            {
                LocalizationData = this.localizationData == null ? null : new List<ReportQueryLocalizationItem>(this.localizationData),
                ColumnMetadata = this.columnMetadata == null ? null : new List<ReportQueryColumnMetadata>(this.columnMetadata),
                Key = this.key,
                AllowNoRecords = this.allowNoRecords,
                QueryString = this.queryString,
                ReportDateTimeFormat = this.ReportDateTimeFormat,
                Name = this.Name,
                Columns = new List<ReportQueryColumn>(this.Columns),
                Filters = new List<ReportQueryFilter>(this.Filters)
            };
        }
        #endregion

        #region Class variables.

        /// <summary>
        /// Pairs simple resource keys with the full keys used in the database resource tables.
        /// </summary>
        private List<ReportQueryLocalizationItem> localizationData;
        private List<ReportQueryColumnMetadata> columnMetadata;
        private string key;
        private bool allowNoRecords;

        private string queryString;

        private ResourceManager resourceManager;

        #endregion
    }
}
