using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// Report layouts rendered: one given the rows of a job search, one whose data set is a stored
    /// procedure on SQL Server.
    /// </summary>
    [Collection("Database")]
    public class ReportLayoutTests : IDisposable
    {
        private readonly SchemaDatabase _database = new SchemaDatabase();

        public void Dispose()
        {
            _database.Dispose();
        }

        [Fact]
        public void ALayoutGivenTheJobSearchRowsRendersThem()
        {
            _database.Execute(@"
INSERT INTO User (UserId, UserName, DisplayName, DateModified) VALUES (1, 'ann', 'Ann', '2026-01-01');
INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, LogicalPages, PhysicalPages, TotalCost, DatePrinted) VALUES
 (1, 1, 10, 1, 'plan.pdf', 4, 4, 0.40, '2026-11-02 09:00:00'), (2, 1, 10, 1, 'memo, draft', 2, 1, 0.10, '2026-11-03 10:00:00');");
            int total;
            var columns = new List<JobColumn> { new JobColumn { ColumnKey = "UserName" }, new JobColumn { ColumnKey = "DocumentName", SortDirection = PASortDirection.Ascending } };
            var jobs = new JobSearchService().SearchDetail(new JobSearchCriteria(), columns, null, out total);
            var rows = new DataTable("EvnoNiaData");
            rows.Columns.Add("UserName");
            rows.Columns.Add("DocumentName");
            foreach (var job in jobs)
                rows.Rows.Add(job["UserName"], job["DocumentName"]);

            var layout = new TopXUsersCostAndVolumeLayout { DataSource = rows };
            var csv = new ReportProcessor().RenderReport("CSV", new InstanceReportSource { ReportDocument = layout }, null);
            var html = new ReportProcessor().RenderReport("HTML5", new InstanceReportSource { ReportDocument = layout }, null);

            Assert.Equal("UserName,DocumentName\r\nann,\"memo, draft\"\r\nann,plan.pdf\r\n".Replace("\r\n", Environment.NewLine), Encoding.UTF8.GetString(csv.DocumentBytes));
            Assert.Contains("<tr><td>ann</td><td>plan.pdf</td></tr>", Encoding.UTF8.GetString(html.DocumentBytes));
        }

        [Fact]
        public void ACannedLayoutCallsItsStoredProcedureOnSqlServer()
        {
            var layout = new ReportSummaryLayoutStandard_TEL();

            var error = Assert.ThrowsAny<ArgumentException>(() => new ReportProcessor().RenderReport("PDF", new InstanceReportSource { ReportDocument = layout }, null));
            Assert.Contains(typeof(SqlConnection).FullName, error.StackTrace);
        }
    }
}
