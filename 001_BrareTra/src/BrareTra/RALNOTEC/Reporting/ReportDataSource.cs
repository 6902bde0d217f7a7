/*
 * Holds the settings for one report data source: its query, column and localization metadata, its
 * key and whether an empty result is allowed.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Core;
using BrareTra.Reports.Format.CSV;
using System.Resources;

namespace BrareTra.RALNOTEC.Reporting
{
    public class ReportDataSource
    {
        private ResourceManager resourceManager;

        public ReportDataSource()
        { }

        public List<LocalizationEntry> LocalizationData { get; set; }
        public List<ColumnDescriptor> ColumnMetadata { get; set; }
        public string Key { get; set; }
        public bool AllowNoRecords { get; set; }
        public string QueryString { get; set; }
        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares the same metadata and localization lists
        /// as the original.
        /// </summary>
        public ReportDataSource Clone()
        {
            return (ReportDataSource)this.MemberwiseClone();
        }
    }
}
