using System;
using System.IO.Compression;
using System.Linq;
using System.Security.Authentication;
using System.Web;
using System.Web.Mvc;
using System.Collections.Specialized;
using System.Globalization;
using NLog;
using BrareTra.RALNOTEC.Authentication;
using BrareTra.RALNOTEC.CopyAudit;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.NetworkSettings;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.BrareTraAdmin)]
    public class NetworkSettingsController : InlineUpdateController
    {
        private ISettingsService _settingsService;
        private static Logger Logger = LogManager.GetCurrentClassLogger();

        public NetworkSettingsController(ISettingsService settingsService)
        {
            _settingsService = settingsService;
        }

        #region General Navigation Actions

        [HttpGet]
        public ActionResult Edit()
        {
            return View("Edit", GetViewModel());
        }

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

        [HttpGet]
        public ActionResult ChangeNetworkType(PANetworkType networkType)
        {
            return View("NetworkTypeChange", new ChangeNetworkTypeViewModel { NetworkType = networkType });
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult ChangeNetworkType(ChangeNetworkTypeViewModel viewModel)
        {
            // The new network type is stored, then the browser goes back to Edit.
            if (!ModelState.IsValid)
                return View("NetworkTypeChange", viewModel);
            var settings = _settingsService.GetNetworkSettings();
            settings.NetworkType = viewModel.NetworkType;
            _settingsService.UpdateNetworkSettings(settings);
            CachedSettings.RefreshSettings();
            return RedirectToAction("Edit");
        }
        #endregion

        #region Update With JSON Posts

        [HttpPost, AjaxOnly, ValidateAntiForgeryToken]
        public ActionResult UpdateInline(int id, string name, string value)
        {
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

        #region Private Methods

        private NetworkSettingsViewModel GetViewModel()
        {
            return new NetworkSettingsMapper().MapToModel(_settingsService.GetNetworkSettings());
        }

        private ValidateResult ValidateSettings(AuthenticatedUser user)
        {
            ValidateResult result = new ValidateResult();

            return result;
        }

        private ValidateResult ValidateModel(NetworkSettings model)
        {
            ValidateResult result = new ValidateResult();

            return result;
        }
        #endregion
    }
}
