using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.QueryExtensions;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Entry points that run each query builder's steps in a fixed order.
    /// </summary>
    public abstract class QueryBuilderFactory
    {
        /// <summary>
        /// Builds a query for job details based on search criteria.
        /// </summary>
        /// <param name="criteria">Criteria to search for.</param>
        /// <param name="columns">Columns list.</param>
        /// <returns>Marshalled query containing the SQL query string and parameters.</returns>
        public static QueryBuilderResult GetJobDetailQuery(JobSearchCriteria criteria, List<JobColumn> columns)
        {
            // Columns are applied before the join, so the join can cover the tables the chosen
            // columns need. Pagination comes last, just before the query is generated.
            return new JobDetailQueryBuilder(criteria, columns)
                .ApplyPreFilter()
                .ApplyColumns()
                .ApplyJoin()
                .ApplyPagination()
                .GenerateQuery();
        }

        /// <summary>
        /// Builds a query for job details based on search criteria.
        /// </summary>
        /// <param name="criteria">Criteria to search for.</param>
        /// <param name="columns">Columns list.</param>
        /// <param name="pageInfo">Page count and page number to return the results.</param>
        /// <returns>Marshalled query containing the SQL query string and parameters.</returns>
        public static QueryBuilderResult GetJobDetailQuery(JobSearchCriteria criteria, List<JobColumn> columns, PagingInfo pageInfo)
        {
            // Same steps as above, but with caller-supplied page size and page number.
            return new JobDetailQueryBuilder(criteria, columns)
                .ApplyPreFilter()
                .ApplyColumns()
                .ApplyJoin()
                .ApplyPagination(pageInfo)
                .GenerateQuery();
        }

        /// <summary>
        /// Builds a query for job summary based on search criteria.
        /// </summary>
        /// <param name="criteria">Criteria to search for.</param>
        /// <param name="columns">Columns list.</param>
        /// <returns>Marshalled query containing the SQL query string and parameters.</returns>
        public static QueryBuilderResult GetJobSummaryQuery(JobSearchCriteria criteria, List<JobColumn> columns)
        {
            // Grouping follows the join and comes before pagination, so pages are taken over
            // grouped rows.
            return new JobSummaryQueryBuilder(criteria, columns)
                .ApplyPreFilter()
                .ApplyColumns()
                .ApplyJoin()
                .ApplyGrouping()
                .ApplyPagination()
                .GenerateQuery();
        }

        /// <summary>
        /// Builds a query for job summary based on search criteria.
        /// </summary>
        /// <param name="criteria">Criteria to search for.</param>
        /// <param name="columns">Columns list.</param>
        /// <param name="pageInfo">Page count and page number to return the results.</param>
        /// <returns>Marshalled query containing the SQL query string and parameters.</returns>
        public static QueryBuilderResult GetJobSummaryQuery(JobSearchCriteria criteria, List<JobColumn> columns, PagingInfo pageInfo)
        {
            return new JobSummaryQueryBuilder(criteria, columns)
               .ApplyPreFilter()
               .ApplyColumns()
               .ApplyJoin()
               .ApplyGrouping()
               .ApplyPagination(pageInfo)
               .GenerateQuery();
        }

        /// <summary>
        /// Builds a query for job custom report based on search criteria.
        /// </summary>
        /// <param name="jobCustomReport">Custom report object which has job report details.</param>
        /// <returns>Marshalled query containing the SQL query string and parameters.</returns>
        public static QueryBuilderResult GetJobCustomReportQuery(JobCustomReport jobCustomReport)
        {
            // The entity parts are added before the filter, columns and sort order, and the query
            // is generated last.
            return new JobCustomReportQueryBuilder(jobCustomReport)
                .AddAccountCode()
                .AddCompany()
                .AddDevice()
                .AddPrinter()
                .AddUser()
                .AddReportFilter()
                .AddReportColumns()
                .AddSortColumns()
                .GenerateQuery();
        }
    }
}
