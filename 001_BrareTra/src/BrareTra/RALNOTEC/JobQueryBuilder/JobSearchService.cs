/*
 * Runs job searches through query builders and reads back both the job rows and the total job
 * count. SearchDetail, SearchSummary and SearchJobs each build a DetailList or SummaryList from
 * the criteria and columns and hand it to ExecuteSearchCriteria. That method expects the reader to
 * hold the rows first and the count in a second result set. Only SearchJobs records the search in
 * SearchParameters, and MarkAccounted separately flags matching jobs as accounted in the database.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Utilities;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    public class JobSearchService : BaseSqlReaderService, IJobSearchService
    {
        public List<JobSearchResult> SearchDetail(JobSearchCriteria criteria, List<JobColumn> columns, PagingInfo pageInfo, out int totalJobs)
        {
            IJobQueryBuilder query = new DetailList(criteria, columns);

            return ExecuteSearchCriteria(query, pageInfo, out totalJobs);
        }

        public List<JobSearchResult> SearchSummary(JobSearchCriteria criteria, List<JobColumn> columns, PagingInfo pageInfo, out int totalJobs)
        {
            IJobQueryBuilder query = new SummaryList(criteria, columns);

            return ExecuteSearchCriteria(query, pageInfo, out totalJobs);
        }

        /// <summary>
        /// Starts empty and is replaced by each SearchJobs call; SearchDetail and SearchSummary
        /// leave it unchanged.
        /// </summary>
        public SearchParameters SearchParameters { get; private set; } = new SearchParameters();

        public List<JobSearchResult> SearchJobs(int jobDataViewId, JobSearchCriteria criteria, PagingInfo pagingInfo, List<JobColumn> columns)
        {
            // Skip counts rows from 1 once JobList has set it (0: the first page); Take may hold one row
            // more than the page, telling whether another page follows.
            var query = new DetailList(criteria, columns) { FirstRecord = pagingInfo.Skip > 0 ? pagingInfo.Skip - 1 : pagingInfo.Skip, Take = pagingInfo.Take };
            int totalJobs;
            var jobs = ExecuteSearchCriteria(query, pagingInfo, out totalJobs);
            // Columns without a ColumnKey are dropped, and repeated keys collapse into one entry,
            // so ToDictionary never meets a duplicate key.
            SearchParameters = new SearchParameters
            {
                JobDataViewId = jobDataViewId, Criteria = criteria, Results = jobs, TotalRecords = totalJobs,
                SelectColumns = columns.Where(c => c.ColumnKey != null).GroupBy(c => c.ColumnKey).ToDictionary(c => c.Key, c => new SearchColumn { Type = JobListQueryBuilder.ColumnType(c.Key) })
            };
            return jobs;
        }

        public void MarkAccounted()
        {
            // Only hosted customer licenses mark anything; otherwise the call does nothing.
            if (PAApplication.IsHostedCustomerLicense)
            {
                AccountingContentPlaceHolderThin accountingContentPlaceHolder = new AccountingContentPlaceHolderThin(0);

                // Any leftover ##jobs is dropped first. The ids of jobs found in the text, data,
                // option and second data tables and passing the accounting filter are then
                // collected, their HasBeenAccounted is set to 1, and the table is dropped. The
                // filter text is appended directly after the option join.
                var query = @"IF OBJECT_ID('tempdb..##jobs') IS NOT NULL DROP TABLE tempdb.dbo.[##jobs] CREATE TABLE [dbo].[##jobs](Job int)
                    INSERT INTO [##jobs](Job)
                    SELECT t.jobid
                    FROM tbpaJobText t WITH (NOLOCK)
	                    INNER JOIN dbo.tbpaJobData jd WITH (NOLOCK) ON t.jobid = jd.jobid
                        INNER JOIN dbo.tbpaJobOption jo WITH (NOLOCK) ON jd.JobId = jo.JobId " + accountingContentPlaceHolder.WhereText + @"
                        INNER JOIN dbo.tbpaJobDataII jdII WITH (NOLOCK) ON T.jobid = jdII.JobID

                    IF OBJECT_ID('tempdb..##jobs') IS NOT NULL
                    BEGIN
                        UPDATE dbo.[tbpaJobDataII] SET
                        HasBeenAccounted = 1
                        FROM tbpaJobDataII jdII WITH (NOLOCK) INNER JOIN [##jobs] t ON jdII.[JobId] = t.Job
                        DROP TABLE tempdb.dbo.[##jobs]
                    END";

                UnitOfWorkScope(unitOfWork => unitOfWork.ExecuteWithoutResults(query));
            }
        }

        /// <summary>
        /// Executes the specified query and loads the results and the total job count.
        /// </summary>
        private List<JobSearchResult> ExecuteSearchCriteria(IJobQueryBuilder query, PagingInfo pageInfo, out int totalJobs)
        {
            using (DbDataReader reader = ExecuteQuery(query, pageInfo))
            {
                // Rows must be read before the count, since LoadTotalCount moves the reader on to
                // the next result set.
                List<JobSearchResult> jobSearchResults = LoadData(reader);
                totalJobs = LoadTotalCount(reader);

                return jobSearchResults;
            }
        }

        private List<JobSearchResult> LoadData(DbDataReader reader)
        {
            var jobSearchResults = new List<JobSearchResult>();
            while (reader.Read())
                jobSearchResults.Add(new JobSearchResult(reader));

            return jobSearchResults;
        }

        private int LoadTotalCount(DbDataReader reader)
        {
            // The count is 0 when there is no second result set or when it holds no row.
            return reader.NextResult() && reader.Read() ? Convert.ToInt32(reader[0]) : 0;
        }
    }
}
