/*
 * Lets administrators connect this server to a Torvibex hub, disconnect it and edit the stored
 * integration settings one field at a time. Every action loads the settings through the settings
 * service, falls back to a fresh TorvibexSettings when none are stored, and saves through
 * UpdateTorvibexHubSettings. Enabling posts the activation key and system id to the hub's register
 * endpoint, then stores the response body as the key together with the server URL and the device
 * filter. Disabling calls the hub's unregister endpoint with the stored key first and clears the
 * key locally only when that call does not throw a WebException. Edit treats a non-empty key as
 * meaning this server is registered.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Web.Mvc;
using AutoMapper;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.TorvibexIntegration;
using BrareTra.Web.Infrastructure;



namespace BrareTra.RALNOTEC.Web.Controllers
{
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.BrareTraAdmin)]
    public class TorvibexIntegrationController : BaseTaskController
    {
        private readonly ISettingsService _settingsService;
        private readonly IApiServerService _apiServerService;

        public TorvibexIntegrationController(ISettingsService settingsService, IApiServerService apiServerService)
        {
            _settingsService = settingsService;
            _apiServerService = apiServerService;
        }

        [HttpGet]
        public ActionResult Edit()
        {
            var settings = _settingsService.GetTorvibexSettings() ?? new TorvibexSettings();
            // The view decides between "registered" and "not registered" from the key alone, not
            // from IntegrationEnabled.
            ViewBag.Registered = !string.IsNullOrEmpty(settings.TorvibexKey);
            return View(new EditViewModel { SettingsViewModel = new TorvibexSettingsMapper().MapToModel(settings) });
        }

        [HttpGet]
        public ActionResult EnableIntegration(int id = 0)
        {
            return PartialView(new EnableIntegrationViewModel());
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult EnableIntegration(EnableIntegrationViewModel viewModel)
        {
            if (!ModelState.IsValid)
                return PartialView(viewModel);
            // the hub answers this server's client key for the activation key; with no address given, the TorvibexServerUrl setting's
            string serverUrl = string.IsNullOrEmpty(viewModel.ServerUrl) ? ConfigurationManager.AppSettings["TorvibexServerUrl"] : viewModel.ServerUrl;
            string token;
            try
            {
                // The relative path is resolved against serverUrl with standard Uri rules: a base
                // whose last path segment lacks a trailing slash has that segment replaced rather
                // than extended. The activation key is escaped, and the system id is appended as
                // returned. Only a WebException from the request is turned into a form error.
                token = GetIntegrationToken(new Uri(new Uri(serverUrl), "api/register?activationKey=" + Uri.EscapeDataString(viewModel.ActivationKey) + "&siteId=" + _settingsService.GetSystemId()).ToString());
            }
            catch (WebException exception)
            {
                ModelState.AddModelError("ActivationKey", exception.Message);
                return PartialView(viewModel);
            }
            // Settings are read after the token arrives, and only these four fields are
            // overwritten; everything else already stored is kept.
            var settings = _settingsService.GetTorvibexSettings() ?? new TorvibexSettings();
            settings.IntegrationEnabled = true;
            settings.Filter = viewModel.DeviceFilter;
            settings.TorvibexKey = token;
            settings.ServerUrl = serverUrl;
            _settingsService.UpdateTorvibexHubSettings(settings);
            return RedirectToAction("Edit");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult DisableIntegration()
        {
            var settings = _settingsService.GetTorvibexSettings() ?? new TorvibexSettings();
            // With no stored key there is nothing to unregister, so the remote call is skipped and
            // only the local state is cleared.
            if (!string.IsNullOrEmpty(settings.TorvibexKey))
            {
                try
                {
                    using (var client = new WebClient())
                        client.UploadString(new Uri(new Uri(settings.ServerUrl), "api/unregister?key=" + Uri.EscapeDataString(settings.TorvibexKey)), string.Empty);
                }
                catch (WebException exception)
                {
                    // On a failed unregister nothing is saved, so the key and the enabled flag
                    // stay as they were.
                    return Json(new { success = false, errors = new[] { exception.Message } });
                }
            }
            settings.IntegrationEnabled = false;
            settings.TorvibexKey = null;
            var result = _settingsService.UpdateTorvibexHubSettings(settings);
            return Json(new { success = result.Success, errors = result.Errors });
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            // the field is set on the settings' form model, then copied onto the stored settings
            var settings = _settingsService.GetTorvibexSettings() ?? new TorvibexSettings();
            var mapper = new TorvibexSettingsMapper();
            var model = mapper.MapToModel(settings);
            // The binder may touch only the property named by the request, and it reads the single
            // name/value pair with the current culture's number and date formats. If the value
            // fails to bind, every model-state error message is returned and nothing is saved.
            if (!TryUpdateModel(model, new[] { name }, new NameValueCollectionValueProvider(new NameValueCollection { { name, value } }, CultureInfo.CurrentCulture)))
                return Json(new { success = false, errors = ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage) });
            // Fields the request did not name are copied back unchanged from the freshly loaded
            // settings.
            mapper.MapToDomain(settings, model);
            var result = _settingsService.UpdateTorvibexHubSettings(settings);
            return Json(new { success = result.Success, errors = result.Errors });
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult UploadNow()
        {
            return null;
        }

        private string GetIntegrationToken(string parameterString)
        {
            // UploadString sends an empty body as a POST and returns the response body, which
            // EnableIntegration stores verbatim as the key.
            using (var client = new WebClient())
                return client.UploadString(parameterString, string.Empty);
        }

        private bool ValidateSettings(string userName, string token)
        {
            return true;
        }

        private TorvibexSettings UpdateSettings(int id)
        {
            return null;
        }
    }
}
