using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.ReportBuild;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// Report builds' download (issue 21).
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        [Fact]
        public void ReportBuildWithoutItsCompletionIsNotDownloaded()
        {
            var build = new ReportBuild { ReportName = "Usage", PdfPayloadPath = "usage.pdf", HtmlPayloadPath = "usage.html" };
            _kernel.Get<IReportService>().CreateReportBuild(build);

            var answer = Controller<ReportBuildController>().Download(build.ReportBuildId);
            Assert.False((bool)Field(answer, "Success"));
            Assert.Equal("The report build \"Usage\" is not yet complete, it is marked as \"Incomplete\".", Field(answer, "Message"));
        }

        [Fact]
        public void IncompleteReportBuildsListTheFailedBuildsOfBothKinds()
        {
            _database.Execute(@"INSERT INTO PATaskStatus (TaskClass, Name, AssociatedObjectId, State, StartTimeStamp) VALUES
                (10, 'Usage', 1, 6, '2026-11-02 09:00:00'), (11, 'Prints', 2, 6, '2026-11-03 09:00:00'), (11, 'Running', 3, 1, '2026-11-04 09:00:00');");

            var list = (ListViewModel)((ViewResult)Controller<ReportBuildController>().IncompleteList(new PagingInfo { PageSize = 15 })).Model;

            var builds = ((IEnumerable<IncompleteListItemViewModel>)list.ReportBuilds).ToList();
            Assert.Equal(new[] { "Prints", "Usage" }, builds.Select(b => b.ReportName));
            Assert.Equal(new[] { "AdHoc", "Canned" }, builds.Select(b => b.ReportType.ToString()));
        }
    }
}
