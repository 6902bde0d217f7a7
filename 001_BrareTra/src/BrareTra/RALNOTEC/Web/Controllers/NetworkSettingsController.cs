using System;
using System.IO.Compression;
using System.Linq;
using System.Security.Authentication;
using System.Web;
using System.Web.Mvc;
#if !NETWORK_SETTINGS_OTHER_VERSION
using System.Collections.Specialized;
using System.Globalization;
#endif
using NLog;
using BrareTra.RALNOTEC.Authentication;
#if NETWORK_SETTINGS_OTHER_VERSION
using BrareTra.RALNOTEC.Classes;
#endif
using BrareTra.RALNOTEC.CopyAudit;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
#if NETWORK_SETTINGS_OTHER_VERSION
using BrareTra.RALNOTEC.EmbeddedAgentSupport;
#endif
using BrareTra.RALNOTEC.UserImportExport;
#if NETWORK_SETTINGS_OTHER_VERSION
using BrareTra.RALNOTEC.Web.ExtensionMethods;
#endif
using BrareTra.RALNOTEC.Web.ViewModels.NetworkSettings;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.BrareTraAdmin)]
    public class NetworkSettingsController : InlineUpdateController
    {
        private ISettingsService _settingsService;
        private IEmbeddedService _embeddedService;
        private ICopyAuditService _copyAuditService;
        private IUserImportExportService _userImportExportService;
        private static Logger Logger = LogManager.GetCurrentClassLogger();

        public NetworkSettingsController(
            ISettingsService settingsService,
            IEmbeddedService embeddedService,
            ICopyAuditService copyAuditService,
            IUserImportExportService userImportExportService
            )
        {
            _settingsService = settingsService;
            _embeddedService = embeddedService;
            _copyAuditService = copyAuditService;
            _userImportExportService = userImportExportService;
        }

        #region General Navigation Actions

        [HttpGet]
        public ActionResult Edit()
        {
            return View("Edit", GetViewModel());
        }
#if !NETWORK_SETTINGS_OTHER_VERSION

        /// <summary>
        /// The page's form (it carries no anti-forgery token): the fields it posts are set on the
        /// stored settings' view model, checked, and the network settings saved.
        /// </summary>
        [HttpPost]
        public ActionResult Edit(FormCollection form)
        {
            var model = GetViewModel();
            TryUpdateModel(model, form);
            // As in UpdateInline, the fields posted are checked (stored values may lie outside the
            // form's ranges).
            if (form.AllKeys.Any(name => !ModelState.IsValidField(name)))
                return View("Edit", model);

            var settings = _settingsService.GetNetworkSettings();
            new NetworkSettingsMapper().MapToDomain(settings, model);
            var result = _settingsService.UpdateNetworkSettings(settings);
            CachedSettings.RefreshSettings();
            if (result.Success)
                return RedirectToAction("Edit");
            foreach (var error in result.Errors)
                ModelState.AddModelError("", error.Message);
            return View("Edit", model);
        }

        /// <summary>
        /// The page heading's link.
        /// </summary>
        [HttpGet]
        public ActionResult Index()
        {
            return RedirectToAction("Edit");
        }
#endif

        [HttpGet]
        public ActionResult ChangeNetworkType(PANetworkType networkType)
        {
            return View("NetworkTypeChange", new ChangeNetworkTypeViewModel { NetworkType = networkType });
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult ChangeNetworkType(ChangeNetworkTypeViewModel viewModel)
        {
#if NETWORK_SETTINGS_OTHER_VERSION
            // When ExtStatusCodeManager reports 404, the Edit view is shown again with fresh
            // settings. Otherwise the browser is redirected to Edit. The posted view model is not
            // read here.
            return ExtStatusCodeManager.GetStatusCode().Equals(404)
                ? (ActionResult)View("Edit", GetViewModel())
                : RedirectToAction("Edit");
#else
            // The new network type is stored, then the browser goes back to Edit.
            if (!ModelState.IsValid)
                return View("NetworkTypeChange", viewModel);
            var settings = _settingsService.GetNetworkSettings();
            settings.NetworkType = viewModel.NetworkType;
            _settingsService.UpdateNetworkSettings(settings);
            CachedSettings.RefreshSettings();
            return RedirectToAction("Edit");
#endif
        }
        #endregion

        #region Update With JSON Posts

        [HttpPost, AjaxOnly, ValidateAntiForgeryToken]
        public ActionResult UpdateInline(int id, string name, string value)
        {
#if NETWORK_SETTINGS_OTHER_VERSION
            // The field name takes the form "SettingName_Section", for example "MaxUploadSize_File
            // Size" gives breakdown[0] = "MaxUploadSize" and breakdown[1] = "File Size". A name
            // without an underscore leaves breakdown with one element, so breakdown[1] throws
            // IndexOutOfRangeException.
            var breakdown = name.Split('_');

            PAError[] errors = null;
            object newValue = null;

            // When the section or setting name matches no case, nothing is saved and the response
            // carries a null value. The "Session Manager" section is always answered with null.
            switch (breakdown[1])
            {
                case "User Account Setup":
                    switch (breakdown[0])
                    {
                        case "NetworkIdentityMode":
                        case "SelfRegistrationEnabled":
                        case "RegistrationAdminSetupRequired":
                        case "AuthenticationCode":
                            newValue = ToggleNetworkSetting(breakdown[0], value);
                            break;
                        case "RegistrationAdminUsers":
                            newValue = UpdateNetworkSetting(breakdown[0], value);
                            break;
                    }
                    break;
                case "Tasking Setup":
                    switch (breakdown[0])
                    {
                        case "NetworkIdentityMode":
                            newValue = ToggleNetworkSetting(breakdown[0], value);
                            break;
                        case "UserExportTaskName":
                            newValue = UpdateNetworkSetting(breakdown[0], value);
                            break;
                        case "UserExportTaskState":
                            newValue = ToggleNetworkSetting(breakdown[0], value);
                            break;
                    }
                    break;

                case "Card Reading":
                    switch (breakdown[0])
                    {
                        case "CardReaderEnabled":
                            newValue = UpdateNetworkSetting(breakdown[0], value);
                            break;
                        // These settings are written with the third argument set to false, unlike
                        // CardReaderEnabled in this same section.
                        case "MaxSimultaneousRecords":
                        case "CardFormatScan":
                            newValue = UpdateNetworkSetting(breakdown[0], value, false);
                            break;
                    }
                    break;
                case "Session Manager":
                    break;
                // Only the exact key HidePoweredBy is saved as a checkbox; any other name under
                // this heading, including a misspelt one, is passed to FileUploadHandler as an
                // upload.
                case "Branding":
                    if (breakdown[0].Equals("HidePoweredBy")) 
                        newValue = DoCheckBoxUpdate(breakdown[0], value);
                    else
                        newValue = FileUploadHandler(id, value);
                    break;
                case "File Size":
                    if (breakdown[0].Equals("MaxCopyAdminReportResultSize")
                        || breakdown[0].Equals("MaxCopyUserReportResultSize")
                        || breakdown[0].Equals("ListUserMaxResultSize"))
                        newValue = UpdateNetworkSetting(breakdown[0], value, false);
                    else if (breakdown[0].Equals("MaxUploadSize"))
                        newValue = UpdateNetworkSetting(breakdown[0], value);

                    break;
            }

            // The response always has the shape { value, errors }. The errors field is never set
            // in this method, so it is always null.
            return Json(new
            {
                value = newValue,
                errors=errors
            });
#else
            // The field named is set on the stored settings' view model, checked, and the network
            // settings saved.
            var model = GetViewModel();
            TryUpdateModel(model, new[] { name }, new NameValueCollectionValueProvider(new NameValueCollection { { name, value } }, CultureInfo.CurrentCulture));
            if (!ModelState.IsValidField(name))
                return Json(new { Success = false, Errors = ModelState[name].Errors.Select(e => e.ErrorMessage) });

            var settings = _settingsService.GetNetworkSettings();
            new NetworkSettingsMapper().MapToDomain(settings, model);
            var result = _settingsService.UpdateNetworkSettings(settings);
            // The site's settings cache reads them again.
            CachedSettings.RefreshSettings();
            return Json(new { result.Success, Errors = result.Errors.Select(e => e.Message) });
#endif
        }

        /// <summary>
        /// This action has no ValidateAntiForgeryToken, unlike the other POST actions. It only
        /// echoes the trimmed input and saves nothing.
        /// </summary>
        [HttpPost,AjaxOnly]
        public ActionResult TestCardFormat(string cardData) {
            JsonResult result = new JsonResult();

            // Card data longer than 128 characters is cut to its first 128. For example, a
            // 200-character swipe returns characters 0 to 127. Null or whitespace-only input
            // returns an empty string, and Success is always true.
            int maxLength = 128;

            result.Data = new
            {
                Success = true,
                Data = string.IsNullOrWhiteSpace(cardData) ? "" : cardData.Length > maxLength ? cardData.Substring(0, maxLength) : cardData
            };
            return result;
        }

        #endregion

        #region DomainAuthenticationEdit

        [HttpGet]
        public ActionResult DomainAuthenticationEdit()
        {
            var viewModel = new DomainAuthenticationViewModel { DomainAuthentication = _settingsService.GetNetworkSettings().DomainAuthentication };
            return View("DomainAuthEdit", viewModel);
        }

        [HttpPost, AjaxOnly, ValidateAntiForgeryToken]
        public ActionResult DomainAuthenticationEdit(DomainAuthenticationViewModel toUpdate)
        {
            // This tests the submitted domain credentials against every embedded agent and resets
            // them in one call. The JSON result reports the outcome and errors as a single string.
            var result = _embeddedService.TestAndResetAllEmbeddedAgents(toUpdate.DomainAuthentication);
            // the site's settings cache reads the directory account again
            CachedSettings.RefreshSettings();

            return Json(new { success = result.Success, errors = result.ToString() });
        }

        #endregion

        #region Taskings

        [HttpGet, AjaxOnly]
        public ActionResult CleanupTaskUpdated()
        {
            // The date is formatted with the invariant culture in a fixed day-first pattern, so it
            // does not depend on the server locale. For example, 5 March 2024 at 14:07 becomes
            // "05/03/2024 14:07". AllowGet is needed because MVC blocks JSON responses to GET
            // requests by default.
            return Json(
                new
                {
                    lastUpdated = _copyAuditService.GetCleanupTaskLastUpdated()
                        .ToString("dd/MM/yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture)
                }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Private Methods

        private NetworkSettingsViewModel GetViewModel()
        {
#if NETWORK_SETTINGS_OTHER_VERSION
            NetworkSettings networkSettings = _settingsService.GetNetworkSettings();

            // UserActivities holds only the names of the user import/export tasks, in the order
            // the service returns them.
            return new NetworkSettingsViewModel()
            {
                NetworkSettings = networkSettings,
                UserActivities = _userImportExportService.GetTaskProperties().Select(x => x.Name).ToArray()
            };
#else
            return new NetworkSettingsMapper().MapToModel(_settingsService.GetNetworkSettings());
#endif
        }

        private ValidateResult ValidateSettings(AuthenticatedUser user)
        {
            ValidateResult result = new ValidateResult();

            return result;
        }

        private NetworkSettings GetModel(int id)
        {
            return new NetworkSettings()
            {
                ChargebackCodes = _settingsService.GetChargeCode(id)
            };
        }

        private ValidateResult ValidateModel(NetworkSettings model)
        {
            ValidateResult result = new ValidateResult();

            return result;
        }
        #endregion
    }
}
