using System;
using System.Collections.Generic;
using System.Data.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.JobQueryBuilder.Restriction;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// A job query put together from the query builders' parts (selects, an aggregate, a join,
    /// restrictions, a group-by, an order-by) and run on a schema database.
    /// </summary>
    [Collection("Database")]
    public class JobQueryBuilderTests : IDisposable
    {
        private readonly SchemaDatabase _database = new SchemaDatabase();

        public void Dispose()
        {
            _database.Dispose();
        }

        /// <summary>
        /// Pages printed per user: print jobs (type 1) from November on, summed per user name.
        /// </summary>
        private sealed class PagesPerUserQuery : BaseQueryBuilder
        {
            public PagesPerUserQuery(params IRestriction[] restrictions)
            {
                _mainTable = TableDefinitions.JobTable;
                var userName = new Column(TableDefinitions.UserTable, "u.UserName", PAColumnType.String);
                _froms.Add(new Select(userName));
                _froms.Add(new Aggregate(new Column(TableDefinitions.JobTable, "j.PhysicalPages", PAColumnType.Integer), PAAggregationType.Sum, "Pages"));
                _joins.Add(new RegularJobJoin(TableDefinitions.UserTable));
                _restrictions.Add(new Comparison(new Column(TableDefinitions.JobTable, "j.JobType", PAColumnType.JobType), 1, Comparison.ComparisonType.Equal));
                _restrictions.Add(new Comparison(new Column(TableDefinitions.JobTable, "j.DatePrinted", PAColumnType.DateTime), new DateTime(2026, 11, 1), Comparison.ComparisonType.GreaterOrEqual));
                _restrictions.AddRange(restrictions);
                _groupBys.Add(new GroupBy(userName));
                _orderBys.Add(new OrderBy(userName, PASortDirection.Ascending));
            }
        }

        private sealed class Reader : BaseSqlReaderService
        {
            public DbDataReader Run(QueryBuilderResult query) => GetDataReader(query.Query, query.Parameters);
        }

        [Fact]
        public void AQueryOfColumnsRestrictionsAndAnAggregateReturnsItsRows()
        {
            _database.Execute(@"
INSERT INTO User (UserId, UserName, DateModified) VALUES (1, 'ann', '2026-01-01'), (2, 'bob', '2026-01-01');
INSERT INTO Job (JobId, UserId, JobType, PhysicalPages, DatePrinted) VALUES
 (1, 1, 1, 4, '2026-11-02 09:00:00'), (2, 2, 1, 1, '2026-11-03 10:00:00'), (3, 1, 2, 10, '2026-11-20 11:00:00'),
 (4, 2, 1, 7, '2026-10-30 12:00:00'), (5, 1, 1, 2, '2026-11-15 08:00:00');");

            var query = new PagesPerUserQuery().Build();
            // each restriction binds its value under its own name
            Assert.Equal(2, query.Parameters.Count);

            var rows = new List<string>();
            using (var reader = new Reader().Run(query))
                while (reader.Read())
                    rows.Add(reader["u.UserName"] + "=" + Convert.ToInt64(reader["Pages"]));
            Assert.Equal(new[] { "ann=6", "bob=1" }, rows);

            // two restrictions binding the same name each filter on their own value: no name starts with b and ends in n
            var userName = new Column(new Table("u", "u", "UserId"), "u.UserName", PAColumnType.String);
            query = new PagesPerUserQuery(new Like(userName, "b%"), new Like(userName, "%n")).Build();
            using (var reader = new Reader().Run(query))
                Assert.False(reader.Read());
        }

        /// <summary>
        /// A page of the job detail query, built by the query builder factory, is T-SQL (a CTE, COUNT(1) OVER() and
        /// OFFSET/FETCH) that binds the page and the job kinds as parameters; SQLite stops it at its database call.
        /// </summary>
        [Fact]
        public void TheJobDetailQueryPagesInTSqlAndStopsAtItsDatabaseCall()
        {
            var columns = new List<JobColumn>
            {
                new JobColumn { ColumnKey = "UserName", SortDirection = PASortDirection.None },
                new JobColumn { ColumnKey = "DatePrinted", SortDirection = PASortDirection.Descending }
            };
            var query = QueryBuilderFactory.GetJobDetailQuery(new JobSearchCriteria(), columns, new PagingInfo { PageIndex = 1, PageSize = 20 });

            Assert.StartsWith(";WITH Job AS (SELECT * FROM dbo.Job)", query.Query);
            Assert.Contains("u.UserName AS [UserName]", query.Query);
            Assert.Contains("FROM Job j\n LEFT JOIN User u ON u.UserId = j.UserId", query.Query);
            Assert.Contains("WHERE j.JobMode = @", query.Query);
            // the inner and the outer query each say GROUP BY and ORDER BY once
            Assert.Equal(2, query.Query.Split(new[] { "GROUP BY" }, StringSplitOptions.None).Length - 1);
            Assert.Equal(2, query.Query.Split(new[] { "ORDER BY" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("'TOTAL_ROWS' = COUNT(1) OVER()", query.Query);
            Assert.Contains("OFFSET @pageSize * @pageIndex ROWS FETCH NEXT @pageSize ROWS ONLY", query.Query);
            Assert.Equal(20, query.Parameters["pageSize"]);
            Assert.Equal(1, query.Parameters["pageIndex"]);
            Assert.Contains(PAJobType.Queued, query.Parameters.Values);
            Assert.ThrowsAny<DbException>(() => new Reader().Run(query).Dispose());
        }

        /// <summary>
        /// The job summary query, built by the query builder factory, is T-SQL on the job table's CTE that SQLite
        /// stops at its database call.
        /// </summary>
        [Fact]
        public void TheJobSummaryQueryIsTSqlOnTheJobTableAndStopsAtItsDatabaseCall()
        {
            var columns = new List<JobColumn> { new JobColumn { ColumnKey = "PhysicalPages", SortDirection = PASortDirection.None } };
            var query = QueryBuilderFactory.GetJobSummaryQuery(new JobSearchCriteria(), columns);

            Assert.StartsWith(";WITH Job AS (SELECT * FROM dbo.Job)", query.Query);
            Assert.Contains("FROM Job j", query.Query);
            Assert.ThrowsAny<DbException>(() => new Reader().Run(query).Dispose());
        }

        /// <summary>
        /// The job grid's formatters show a row's number with the system's decimal places and a date in the user's
        /// format, each chosen by the column's type.
        /// </summary>
        [Fact]
        public void TheGridFormatsARowsValuesByColumnType()
        {
            var factory = new JobSearchResultFormatterFactory(new GeneralSettings { NumberDecimalPlaces = 2 }, new DateTimePreference { DateFormat = "yyyy-MM-dd" });
            var row = new JobSearchResult(new Dictionary<string, object> { { "Pages", 12.5m }, { "Printed", new DateTime(2026, 11, 3, 9, 30, 0) } });

            Assert.Equal("12.50", factory.Create(new JobColumn { ColumnKey = "Pages", ColumnType = PAColumnType.Decimal }).Format(row));
            Assert.Equal("2026-11-03", factory.Create(new JobColumn { ColumnKey = "Printed", ColumnType = PAColumnType.LocalDate }).Format(row));
        }

        /// <summary>
        /// The column service titles a physical column from its resources with its number, and reads the custom
        /// fields in use by its T-SQL (dbo.tbCustomField), where SQLite stops it. The column factory gives each
        /// custom field id it is made with its id, code, description and code-with-description columns.
        /// </summary>
        [Fact]
        public void TheColumnServiceTitlesAColumnAndReadsCustomFieldsInTSql()
        {
            var service = new JobColumnService();
            var column = service.GetColumn("RealTotalCost");

            Assert.Equal("Total cost", column.DisplayName);
            Assert.Equal((ushort)PAColumnType.RealTotalCost, column.ColumnID);
            Assert.True(column.IsDefault && column.IsReportField);
            Assert.Contains("tbCustomField", Assert.ThrowsAny<Exception>(() => service.ListReportingColumns()).GetBaseException().Message);

            var factory = new ColumnFactory(new[] { 7 });
            Assert.Equal(4, factory.GetCustomFieldColumns().Count);
            Assert.Equal(7, factory.FindCodeColumn(7).FieldId);
        }
    }
}
