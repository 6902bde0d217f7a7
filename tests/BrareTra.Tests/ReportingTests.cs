/*
 * Checks JobSearchService's detail and summary searches against five seeded jobs, then the
 * date-range helpers that reports take parameters from. The constructor seeds the same rows for
 * every test: users ann (1) and bob (2); group 7 holding object 2 with Type 0; group 8 holding
 * object 11 with Type 1; and jobs of JobType 1 and 2 across devices 10 and 11. The assertions show
 * PAJobType.Print picking JobType 1. They also show group 7 matching jobs by user and group 8
 * matching jobs by device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// Job search by criteria (JobSearchService) and reports, on jobs in a schema database.
    /// </summary>
    [Collection("Database")]
    public class ReportingTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh database, which
        /// the constructor then seeds.
        /// </summary>
        private readonly SchemaDatabase _database = new SchemaDatabase();

        public ReportingTests()
        {
            _database.Execute(@"
INSERT INTO User (UserId, UserName, DisplayName, DateModified) VALUES (1, 'ann', 'Ann', '2026-01-01'), (2, 'bob', 'Bob', '2026-01-01');
INSERT INTO GroupMember (GroupId, ObjectId, Type) VALUES (7, 2, 0), (8, 11, 1);
INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, LogicalPages, PhysicalPages, TotalCost, DatePrinted) VALUES
 (1, 1, 10, 1, 'plan.pdf',   4,  4, 0.40, '2026-11-02 09:00:00'),
 (2, 2, 10, 1, 'memo.docx',  2,  1, 0.10, '2026-11-03 10:00:00'),
 (3, 1, 11, 2, 'scan',      10, 10, 1.00, '2026-11-20 11:00:00'),
 (4, 2, 11, 1, 'old.txt',    1,  1, 0.05, '2026-10-30 12:00:00'),
 (5, 1, 10, 1, 'draft.pdf',  3,  2, 0.30, '2026-11-15 08:00:00');");
        }

        public void Dispose()
        {
            _database.Dispose();
        }

        /// <summary>
        /// Builds a column with no sort and no aggregation unless the caller passes them.
        /// </summary>
        private static JobColumn Column(string key, PASortDirection sort = PASortDirection.None, PAAggregationType aggregation = PAAggregationType.None)
        {
            return new JobColumn { ColumnKey = key, SortDirection = sort, AggregationType = aggregation };
        }

        [Fact]
        public void SearchDetailReturnsTheJobsMatchingTheCriteriaSortedAndPaged()
        {
            var criteria = new JobSearchCriteria { RangeType = PADateRangeType.Custom, DatePrintedStart = new DateTime(2026, 11, 1), DatePrintedEnd = new DateTime(2026, 11, 30), JobType = PAJobType.Print };
            var columns = new List<JobColumn> { Column("UserName"), Column("DocumentName"), Column("TotalCost", PASortDirection.Descending) };

            int total;
            // total counts every match regardless of paging, and a null PagingInfo returns all the
            // matches.
            var jobs = new JobSearchService().SearchDetail(criteria, columns, null, out total);

            // Jobs 1, 2 and 5 pass: job 3 is JobType 2, and job 4 falls before the range start.
            // Sorted by TotalCost descending, the costs run 0.40, 0.30, 0.10, which is jobs 1, 5,
            // 2.
            Assert.Equal(3, total);
            Assert.Equal(new int?[] { 1, 5, 2 }, jobs.Select(j => j.JobId));
            Assert.Equal("ann", jobs[0]["UserName"]);
            Assert.Equal("memo.docx", jobs[2]["DocumentName"]);

            // The paging sort replaces the column sort. By DocumentName descending the order is
            // plan.pdf, memo.docx, draft.pdf. With PageSize 2, PageIndex 1 is the second page and
            // holds only draft.pdf (job 5), so the index counts from zero.
            var page = new JobSearchService().SearchDetail(criteria, columns, new PagingInfo { PageIndex = 1, PageSize = 2, SortColumn = "DocumentName", SortDirection = "DESC" }, out total);
            Assert.Equal(3, total);
            Assert.Equal(new int?[] { 5 }, page.Select(j => j.JobId));
        }

        [Fact]
        public void SearchRestrictsToTheUserAndPrinterGroupAndSummarizesPerColumn()
        {
            int total;
            var groupJobs = new JobSearchService().SearchDetail(new JobSearchCriteria { UserGroupId = 7 }, new List<JobColumn> { Column("JobId", PASortDirection.Ascending) }, null, out total);
            // Group 7 holds user 2 (bob), whose jobs are 2 and 4. Group 8 holds device 11, whose
            // jobs are 3 and 4.
            Assert.Equal(new int?[] { 2, 4 }, groupJobs.Select(j => j.JobId));
            var printerGroupJobs = new JobSearchService().SearchDetail(new JobSearchCriteria { PrinterGroupId = 8 }, new List<JobColumn> { Column("JobId", PASortDirection.Ascending) }, null, out total);
            Assert.Equal(new int?[] { 3, 4 }, printerGroupJobs.Select(j => j.JobId));

            // Summary rows group by the non-aggregated column. Ann has jobs 1, 3 and 5, with 4 +
            // 10 + 2 = 16 physical pages; bob has jobs 2 and 4, with 1 + 1 = 2. Each row also
            // carries a JobCount, and total counts groups rather than jobs.
            var summary = new JobSearchService().SearchSummary(new JobSearchCriteria(), new List<JobColumn> { Column("UserName", PASortDirection.Ascending), Column("PhysicalPages", aggregation: PAAggregationType.Sum) }, null, out total);
            Assert.Equal(2, total);
            Assert.Equal(new object[] { "ann", "bob" }, summary.Select(r => r["UserName"]));
            // Convert.ToInt64 keeps the check independent of the boxed numeric type the sums and
            // counts come back as.
            Assert.Equal(new long[] { 16, 2 }, summary.Select(r => Convert.ToInt64(r["PhysicalPages"])));
            Assert.Equal(new long[] { 3, 2 }, summary.Select(r => Convert.ToInt64(r["JobCount"])));
        }

        /// <summary>
        /// A custom date range parameter hands the report its own ends, and one whose start is unset fails validation.
        /// </summary>
        [Fact]
        public void ADateRangeParameterGivesItsEndsAndRefusesAnUnsetStart()
        {
            var range = new ParameterDateRange { Name = "Printed", RangeType = PADateRangeType.Custom, CustomRangeStart = new DateTime(2026, 11, 1), CustomRangeEnd = new DateTime(2026, 11, 30) };
            // The parameter yields two entries, named after it with "_start" and "_end" appended.
            var values = range.GenerateParameterList().ToDictionary(p => p.Key, p => p.Value);

            Assert.Equal(new DateTime(2026, 11, 1), values["Printed_start"]);
            Assert.Equal(new DateTime(2026, 11, 30), values["Printed_end"]);
            // DateTime.MinValue counts as an unset start, and the validation failure is keyed by
            // the parameter's Name.
            range.CustomRangeStart = DateTime.MinValue;
            var result = range.Validate();
            Assert.Equal(PAMessageState.Failed, result.State);
            Assert.Equal("Printed", result.ValidationMessages.Single().Key);
        }

        /// <summary>
        /// A relative range reckoned for another zone starts at that zone's midnight, given in UTC.
        /// </summary>
        [Fact]
        public void TodayInAnotherZoneStartsAtThatZonesMidnight()
        {
            var tokyo = TimeZoneInfo.FindSystemTimeZoneById("Asia/Tokyo");
            DateTime from, to;
            PADateRangeType.Today.Range(tokyo, out from, out to, true);

            // Today's date in Tokyo, at midnight.
            var midnight = TimeZoneInfo.ConvertTime(DateTime.UtcNow, tokyo).Date;
            // Tokyo is 9 hours ahead of UTC all year
            Assert.Equal(midnight.AddHours(-9), from);
            // to is the next Tokyo midnight in UTC: midnight + 24 h - 9 h = midnight + 15 h.
            Assert.Equal(midnight.AddHours(15), to);
        }
    }
}
