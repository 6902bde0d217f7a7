using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Lists job columns and localizes their display names.
    /// </summary>
    public interface IJobColumnService
    {
        List<JobColumn> ListColumns();
        List<JobColumn> ListDefaultColumns();
        List<JobColumn> ListReportingColumns();
        JobColumn GetColumn(string columnKey);
        List<JobColumn> ListDeprecatedColumns();
        /// <summary>
        /// Returns the list so calls can be chained; the single-item overload changes its argument
        /// in place.
        /// </summary>
        List<JobColumn> LocalizeDisplayNames(List<JobColumn> toUpdate);
        void LocalizeDisplayName(JobColumn toUpdate);
        /// <summary>
        /// The report columns whose key or display name holds the term.
        /// </summary>
        List<JobColumn> SearchAvailableColumns(string searchTerm);
        /// <summary>
        /// As SearchAvailableColumns (the data view screen's name).
        /// </summary>
        List<JobColumn> Search(string searchTerm);
        /// <summary>
        /// Every job data view with no columns gets the default ones.
        /// </summary>
        void EnsureDefaultColumnsAreSet();
        /// <summary>
        /// The job report's physical columns (no custom fields).
        /// </summary>
        List<JobColumn> GetAvailableJobReportColumns(bool includeDeprecated);
    }
}
