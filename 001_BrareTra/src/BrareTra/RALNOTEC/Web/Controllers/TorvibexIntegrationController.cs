using System.Web.Mvc;
using AutoMapper;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.TorvibexIntegration;
using BrareTra.Web.Infrastructure;



namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Every action requires the administrator policy, which covers the settings and token handling
    /// below.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.BrareTraAdmin)]
    public class TorvibexIntegrationController : BaseTaskController
    {
        private readonly ISettingsService _settingsService;
        private readonly IApiServerService _apiServerService;

        /// <summary>
        /// Both services come in through the constructor, so the container must resolve them before
        /// any action runs.
        /// </summary>
        public TorvibexIntegrationController(ISettingsService settingsService, IApiServerService apiServerService)
        {
            _settingsService = settingsService;
            _apiServerService = apiServerService;
        }

        [HttpGet]
        public ActionResult Edit()
        {
            
            return null;
        }

        /// <summary>
        /// The default id of zero lets the GET form be opened without an id.
        /// </summary>
        [HttpGet]
        public ActionResult EnableIntegration(int id = 0)
        {
            return null;
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult EnableIntegration(EnableIntegrationViewModel viewModel)
        {
            return null;
        }

        /// <summary>
        /// Disable and inline update change settings, so they accept only ajax posts that carry the
        /// anti-forgery token.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult DisableIntegration()
        {
            return null;
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            return null;
        }

        /// <summary>
        /// UploadNow starts an upload from a GET request, limited to ajax or child-action calls.
        /// </summary>
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult UploadNow()
        {
            return null;
        }

        private string GetIntegrationToken(string parameterString)
        {
            return null;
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
