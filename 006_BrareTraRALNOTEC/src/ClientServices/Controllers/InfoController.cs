/*
 * Web API endpoints for checking and refreshing server-side state: licensing, the web service
 * version, spool and printer monitoring statistics, and read access to a jobs folder, plus a ping
 * with no policy attribute of its own. The monitoring services are looked up per request through
 * CoreServices rather than injected, and an action returns 404 when a needed service is not
 * registered. The refresh actions catch exceptions and return them in a 500 response.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Runtime.Caching;
using System.Threading.Tasks;
using System.Web.Http;
using BrareTra.RALNOTEC.ApiServerClient;
using BrareTra.RALNOTEC.ClientServices.Infrastructure;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Reports;
using BrareTra.RALNOTEC.PerformanceMetrics;
using BrareTra.RALNOTEC.Server.Client.Services;
using BrareTra.RALNOTEC.Server.Core.Configuration;
using BrareTra.RALNOTEC.Server.Core.Licensing;
using BrareTra.RALNOTEC.Server.Core.LogMessages;
using BrareTra.RALNOTEC.Server.Core.Models;
using BrareTra.RALNOTEC.Server.Core.Models.Reports;
using BrareTra.RALNOTEC.Server.Core.Services;
using BrareTra.RALNOTEC.Server.Core.Services.Linq;
using BrareTra.RALNOTEC.Server.Core.Services.Remote;
using BrareTra.RALNOTEC.OfflineLogging;
using BrareTra.PA6.Server.Core.Services.Tasks.Jobs;
using BrareTra.RALNOTEC.Server.Core.Services.Tasks.Jobs;
using BrareTra.RALNOTEC.Backup;
using BrareTra.RALNOTEC.LabtechMonitor;
using BrareTra.RALNOTEC.Licensing;
using BrareTra.RALNOTEC.PaxmlConversion;
using BrareTra.RALNOTEC.Secure;
using BrareTra.PaSDK;
using LicenseManager = BrareTra.RALNOTEC.ClientServices.Licensing.LicenseManager;

namespace BrareTra.RALNOTEC.ClientServices.Controllers {
  [NoPerformance]
  public class InfoController : BaseController {
    private IApiServerService _serverService;
    private IPAPerformanceMetricsReader _perfReader;
    private INotifySecureService _secureNotify;
    private static NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();


    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanActAsServer)]
    [HttpPut]
    [Route("printapi/info/licensing")]
    public async Task<IHttpActionResult> RefreshLicensingAsync () {
      var pl = ProductLicense.GetCurrent();
      if (pl == null) {
        BadRequest();
      }
      var shouldReplyImmediately = true;
      var session = GetUserSessionToken();
      // ConfigureAwait(false) lets the rest of the method run outside the request context; after
      // this await the method only returns Ok, so it needs nothing from that context.
      var result = await LicenseManager.RefreshLatestLicensingAsync(force: true, replyImmediately: shouldReplyImmediately).ConfigureAwait(false);
      return Ok();
    }

    #region constructors
    public InfoController (IApiServerService serverService, IPAPerformanceMetricsReader perfReader, INotifySecureService secureNotify) {
      _secureNotify = secureNotify;
      _serverService = serverService;
      _perfReader = perfReader;
    }
    #endregion
    [HttpGet]
    [Route("printapi/info/ping")]
    public IHttpActionResult Ping () {
      return Ok();
    }
    [HttpGet]
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanActAsServer)]
    public IHttpActionResult Get () {
      // Sends the latest web service version as the body of a 200 response.
      return Content(System.Net.HttpStatusCode.OK, WebServiceVersion.LatestVersion);
    }

    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanActAsServer)]
    [Route("printapi/info/stats")]
    [HttpGet]
    public IHttpActionResult Statistics () {
      var spoolService = CoreServices.Locate<SpoolMonitoringService>();
      if (spoolService == null) { return NotFound(); }
      var printerStatsService = CoreServices.Locate<PrintersMonitoringService>();
      if (printerStatsService == null) { return NotFound(); }

      SpoolStats st = null;
      if(spoolService != null)
        st = spoolService.Get();

      PrintmaxCorePrinterMonitoringStats ps = null;
      if (printerStatsService != null)
        ps = printerStatsService.GetPrinterMonitoringStats();

      return Ok(PrintmaxStats.Create(st, ps));
    }

    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanActAsServer)]
    [Route("printapi/info/canaccessjobs")]
    [HttpGet]
    public IHttpActionResult CanAccessJobs (string jobsPath) {
      try {
        var dir = System.IO.Directory.Exists(jobsPath);
        // Directory.Exists returns false both for a missing path and for one the process cannot
        // check, so both cases get the same 400.
        if (!dir) { return BadRequest("jobsPath:Not a valid directory"); }
        // Listing up to 10 subdirectories forces a real read of the folder, so a permission or I/O
        // failure throws here and becomes a 500 instead of passing on the existence check alone.
        var enums = System.IO.Directory.EnumerateDirectories(jobsPath).Take(10).ToList();
        return Ok();
      } catch (Exception ex) {
        return InternalServerError(ex);
      }
    }

    [Route("printapi/info/spoolmonitor")]
    [HttpPut]
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanActAsServer)]
    public IHttpActionResult RefreshSpoolMonitor () {
      try {
        var spoolService = CoreServices.Locate<SpoolMonitoringService>();
        if (spoolService == null) { return NotFound(); }
        spoolService.Refresh();

      } catch (Exception ex) {
        return InternalServerError(ex);
      }
      return Ok();
    }
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanActAsServer)]
    [Route("printapi/info/remoteprintmonitor")]
    [HttpPut]
    public IHttpActionResult RefreshRemotePrintMonitor () {
      try {
        var printerStatsService = CoreServices.Locate<PrintersMonitoringService>();
        if (printerStatsService == null) { return NotFound(); }
        printerStatsService.Refresh();
      } catch (Exception ex) {
        return InternalServerError(ex);
      }
      return Ok();
    }


    [HttpPut]
    [Route("printapi/info/server")]
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanActAsServer)]
    public IHttpActionResult RefreshServer () {
      var ss = CoreServices.Locate<WebServiceServiceWriter>();
      ss.Write();
      return Ok();
    }
  }
}
