/*
 * Saves a report build through the report service with payload paths set but no completion
 * recorded, then asks the controller to download it. The answer must fail and name the build with
 * its Incomplete marking.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Web.Controllers;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// Report builds' download.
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
    }
}
