/*
 * Runs job searches in detail or summary form. Each method builds a JobQueryBuilder from the jobs
 * source, the non-job filters in the criteria, one column per JobColumn not marked
 * ExcludeFromQuery, optional paging, and the narrow, timespan and helper filters; the summary form
 * also groups by each of those columns and adds the summary aggregate columns.
 * ReadFromJobQueryBuilder runs the query and expects two result sets: the job rows, then a row
 * carrying the total count. totalJobs is set on every successful call and is 0 when the second
 * result set has no rows.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;
using BrareTra.RALNOTEC.SqlHelpers;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    public class JobSearchService : BaseSqlReaderService, IJobSearchService
    {
        /// <summary>
        /// Returns one JobSearchResult per row of the first result set; totalJobs comes from the
        /// second.
        /// </summary>
        public List<JobSearchResult> SearchDetail(JobSearchCriteria criteria, List<JobColumn> columns, PagingInfo pageInfo, out int totalJobs)
        {
            JobQueryBuilder queryBuilder = new JobQueryBuilder();

            queryBuilder.AddJobs();
            queryBuilder.AddNonJobFilters(criteria);

            foreach (JobColumn column in columns)
            {
                if (!column.ExcludeFromQuery)
                {
                    queryBuilder.AddColumn(column.Column);
                }
            }

            // A null pageInfo skips paging; a non-null one must carry a SortDirection, since
            // reading Value on an empty nullable throws InvalidOperationException.
            if (pageInfo != null)
            {
                queryBuilder.ApplyPaging(pageInfo.PageNumber, pageInfo.PageSize, pageInfo.SortColumn, pageInfo.SortDirection.Value);
            }
            
            // Narrow and timespan filters are applied before the helper adds its filters.
            queryBuilder.ApplyFilter(queryBuilder.NarrowJobsFilter);
            queryBuilder.ApplyFilter(queryBuilder.TimespanJobsFilter);

            JobProcessingHelper.AddFilters(queryBuilder);

            //build a job search result from the data reader
            List<JobSearchResult> jobResults = ReadFromJobQueryBuilder(queryBuilder, pageInfo, out totalJobs);

            return jobResults;
        }
        /// <summary>
        /// pagingInfo is not read here; paging is already part of the query.
        /// </summary>
        private List<JobSearchResult> ReadFromJobQueryBuilder(IJobQueryBuilder query, PagingInfo pagingInfo, out int totalRecords)
        {
            List<JobSearchResult> results = new List<JobSearchResult>();
            int total = 0;

            // The callback runs while the reader is open, so results and total are captured
            // through locals.
            ExecuteReader(query, reader =>
            {
                var jobList = ReadJobResults(reader);
                results.AddRange(jobList);
                // Moves to the second result set, which holds the total count.
                reader.NextResult();
                total = ReadTotalJobCount(reader);
            });
            // The out parameter is set after ExecuteReader returns, because it cannot be assigned
            // inside the lambda.
            totalRecords = total;
            return results;
        }

        private List<JobSearchResult> ReadJobResults(SqlDataReader reader)
        {
            List<JobSearchResult> results = new List<JobSearchResult>();
            JobSearchResult result = null;
            // Reads only the current result set; false at its end leaves the reader ready for
            // NextResult.
            while (reader.Read())
            {
                // Accounting information is filled first, then the remaining columns are mapped
                // into JobResults.
                result = new JobSearchResult();
                ObjectBuilder.BuildAccountingInformation(reader, result);
                result.JobResults = DataMapper.MapColumnsFromReaderToResultColumns(reader, result);
                results.Add(result);
            }
            return results;
        }

        private int ReadTotalJobCount(SqlDataReader reader)
        {
            int totalRecords = 0;
            // If several rows are returned, the last one's value wins; with no rows the result is
            // 0.
            while (reader.Read())
            {
                totalRecords = DataMapper.MapColumn<int>(reader, PAColumnAttributes.TotalRecords.Alias);
            }
            return totalRecords;
        }

        /// <summary>
        /// Same pipeline as SearchDetail, but each selected column is also grouped on, and summary
        /// aggregates are added.
        /// </summary>
        public List<JobSearchResult> SearchSummary(JobSearchCriteria criteria, List<JobColumn> columns, PagingInfo pageInfo, out int totalJobs)
        {
            JobQueryBuilder queryBuilder = new JobQueryBuilder();

            queryBuilder.AddJobs();
            queryBuilder.AddNonJobFilters(criteria);

            //add the select columns
            foreach (JobColumn column in columns)
            {
                if (!column.ExcludeFromQuery)
                {
                    queryBuilder.AddColumn(column.Column);
                    // true groups by the column's own ResultKey, not by its source's.
                    queryBuilder.AddGroupBy(column.Column, true);
                }
            }

            //add the aggregation columns
            queryBuilder.AddSummaryColumns();

            //add the sorting
            if (pageInfo != null)
            {
                // A non-null pageInfo must carry a SortDirection, for the same reason as in
                // SearchDetail.
                queryBuilder.ApplyPaging(pageInfo.PageNumber, pageInfo.PageSize, pageInfo.SortColumn, pageInfo.SortDirection.Value);
            }

            // Here the helper's filters are added before the narrow and timespan filters, the
            // reverse of SearchDetail.
            JobProcessingHelper.AddFilters(queryBuilder);
            queryBuilder.ApplyFilter(queryBuilder.NarrowJobsFilter);
            queryBuilder.ApplyFilter(queryBuilder.TimespanJobsFilter);

            //build a job search result from the data reader
            //reader.Read() --> reader.NextResult() --> grab job count
            List<JobSearchResult> jobResults = ReadFromJobQueryBuilder(queryBuilder, pageInfo, out totalJobs);

            return jobResults;
        }

        /// <summary>
        /// Has an empty body; calling it has no effect.
        /// </summary>
        public void MarkAccounted()
        {
        }
    }
}
