using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using System.Net.Http;
using System.Web;
using System.Web.Http;

using Newtonsoft.Json;
using BrareTra.RALNOTEC.ClientServices.Infrastructure;
using BrareTra.RALNOTEC.Licensing;
using System.DirectoryServices;
using BrareTra.RALNOTEC.PerformanceMetrics;
using System.Web.Http.Controllers;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http.Headers;

namespace BrareTra.RALNOTEC.ClientServices.Controllers
{
    /// <summary>
    /// User defineable settings.
    /// </summary>
    [RoutePrefix("printapi/settings")]
    public class SettingsController : BaseController
    {
        private ISettingsService _settingsService;
        private IComputerService _computerService;
        private IPAPerformanceMetricsWriter _perfWriter;

        /// <summary>
        /// CTOR to initialize dependencies.
        /// </summary>
        /// <param name="settingsService"> A settings service. </param>
        /// <param name="perfWriter"> A performance metrics writer. </param>
        /// <param name="computerService"> A computer service. </param>
        public SettingsController(
            ISettingsService settingsService,
            IPAPerformanceMetricsWriter perfWriter,
            IComputerService computerService)
            : base()
        {
            // Unlike LocalDeviceController, these dependencies are stored without null checks, so
            // a missing service surfaces only when it is first used.
            _settingsService = settingsService;
            _perfWriter = perfWriter;
            _computerService = computerService;
        }

        /// <summary>
        /// The client settings a print client on the given computer works with.
        /// </summary>
        [HttpGet]
        [Authorize]
        [Route("{computerName}")]
        public IHttpActionResult GetClientSettings(string computerName)
        {
            // The settings all clients share (CommonSettings) come from the system settings' parts, as for a copier.
            var all = _settingsService.GetAllSettings(false) ?? new SystemSettings();
            var answer = Common.SafeMapper.Map<Models.ClientSettings, ClientSettings>(all.ClientSettings ?? new Models.ClientSettings());
            return Ok(Common.SafeMapper.Map<SystemSettings, CommonSettings>(all, answer));
        }
    }

}
