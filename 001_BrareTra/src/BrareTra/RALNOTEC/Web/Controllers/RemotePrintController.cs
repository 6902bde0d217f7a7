/*
 * Serves the admin page for the remote print service settings and saves single-field edits to
 * those settings made inline on that page. The page action and the inline update action both read
 * the stored settings, fall back to a fresh default settings object when none are stored, and turn
 * them into a form model with the same mapper. An inline edit binds one named value onto that
 * model, maps the model back onto the loaded settings and saves them, answering with JSON.
 */
using NLog;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.RemotePrintIntegration;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;
using BrareTra.RALNOTEC.Web.ViewModels.RemotePrint;
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Every action here requires the BrareTraAdmin policy.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.BrareTraAdmin)]
    public class RemotePrintController : BaseTaskController
    {
        private ISettingsService _settingsService;
        private IApiServerService _remoteServers, _apiServers;
        private ICompanyService _companyService;

        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The first IApiServerService argument is kept in _remoteServers and the second in
        /// _apiServers, so argument order decides which field gets which instance.
        /// </summary>
        public RemotePrintController(ISettingsService settingsService, IApiServerService apiServerService, IApiServerService serverService, ICompanyService companyService)
        {

            this._settingsService = settingsService;
            this._remoteServers = apiServerService;
            this._apiServers = serverService;
            this._companyService = companyService;
        }

        public ActionResult Setting()
        {
            // With the fallback, the view always gets a model, built from default values when
            // nothing is stored.
            var settings = _settingsService.GetRemotePrintServiceSettings() ?? new RemotePrintServiceSettings();
            var model = new RemotePrintSettingMapper().MapToModel(settings);
            // The Chrome support message is copied from the settings onto the model after mapping.
            model.RemotePrintServiceChromeSupportMessage = settings.ChromeSupportMessage;
            // The registration flag travels through ViewBag, not through the model.
            ViewBag.Registered = settings.IsSiteRegistered;
            return View(model);
        }

        [AjaxOnly]
        [HttpGet]
        public ActionResult EnableRemotePrint()
        {
            return null;
        }

        [AjaxOnly]
        [HttpPost]
        public async Task<ActionResult> EnableRemotePrint(bool Registered)
        {
            return null;
          
        }

        [AjaxOnly]
        [HttpPost]
        public async Task<ActionResult> DisableRemotePrint()
        {
            return null;
           
        }

        [AjaxOnly]
        [HttpPost]
        public async Task<ActionResult> SynchronizeRemotePrintUsers(string Type = "")
        {
            return null;
            
        }

        [AjaxOnly]
        [ValidateAntiForgeryToken()]
        [HttpPost]
        public ActionResult UpdateInlineRemotePrintService(int id, string name, string value)
        {
            // the field is set on the settings' form model, then copied onto the stored settings
            var settings = _settingsService.GetRemotePrintServiceSettings() ?? new RemotePrintServiceSettings();
            var mapper = new RemotePrintSettingMapper();
            var model = mapper.MapToModel(settings);
            // Binding is limited to the one property called name, and its only source is the
            // single name/value pair, parsed with the current culture. On a binding or validation
            // failure the response carries success false and every model-state error message, and
            // nothing is saved.
            if (!TryUpdateModel(model, new[] { name }, new NameValueCollectionValueProvider(new NameValueCollection { { name, value } }, CultureInfo.CurrentCulture)))
                return Json(new { success = false, errors = ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage) });
            // The model came from these same settings, so the fields that were not edited are
            // written back with the values they were loaded with.
            mapper.MapToDomain(settings, model);
            var result = _settingsService.UpdateRemotePrintServiceSettings(settings);
            // The save result's Success and Errors are passed to the client as they are.
            return Json(new { success = result.Success, errors = result.Errors });
        }

        private async Task<ValidateResult> ValidateAuthServer(bool isEnable)
        {
            return null;
        }

        private async Task<string> GetOrganizationIdOnQUASATOServer()
        {
            return null;
        }

        private async Task<ValidateResult> TryRegisterOnServer(Company company, RemotePrintServiceSettings remotePrintSettings)
        {
            return null;
        }

        private ValidateResult TrySaveSettingsLocally()
        {
            return null;
        }

        private async Task<ValidateResult> TryValidatePrintService(RemotePrintServiceSettings remotePrintSettings)
        {
            return null;
        }

        private RemotePrintServiceSettings GetRemotePrintSettings(int organizationId)
        {
            return null;
        }
    }
}
