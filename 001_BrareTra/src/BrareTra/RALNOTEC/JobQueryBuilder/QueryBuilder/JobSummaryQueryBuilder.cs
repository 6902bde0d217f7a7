namespace BrareTra.RALNOTEC.JobQueryBuilder.QueryBuilder
{
    using System.Collections.Generic;

    using NLog;

    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Models.Enums;

    /// <summary>
    /// The query builder.
    /// </summary>
    internal class JobSummaryQueryBuilder : BaseJobQueryBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JobSummaryQueryBuilder"/> class.
        /// </summary>
        public JobSummaryQueryBuilder(JobSearchCriteria criteria, List<JobColumn> columns)
        {
            this._mainTable = Table.Jobs;
            // The criteria are not used here; only the given columns shape the selects.
            BuildSelects(columns, GetColumnFactory(criteria, columns), true);
        }
    }
}
