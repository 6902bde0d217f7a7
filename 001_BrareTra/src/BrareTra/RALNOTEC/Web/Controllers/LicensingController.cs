/*
 * Serves the licence administration pages. EditAsync asks the licence service to fetch and
 * validate the licence, then passes the stored licence and that validation result to LicenseMapper
 * to build the Edit view's model.
 */
using System.Threading.Tasks;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Licensing;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Licensing;
using BrareTra.Web.Infrastructure;
using BrareTra.RALNOTEC.DataLayer;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// The whole controller is limited to the BrareTraAdmin policy, not to a licence feature.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.BrareTraAdmin)]
    public class LicensingController : InlineUpdateController
    {
        private readonly ILicenseService _licenseService;
        private readonly ISettingsService _settingsService;

        /// <summary>
        /// The public parameterless constructor resolves both services from
        /// DependencyResolver.Current and hands them to the internal constructor. Code inside the
        /// assembly can call the internal constructor directly with its own services.
        /// </summary>
        public LicensingController()
            : this(DependencyResolver.Current.GetService<ILicenseService>(), DependencyResolver.Current.GetService<ISettingsService>())
        {}

        internal LicensingController(ILicenseService licenseService, ISettingsService settingsService)
        {
            _licenseService = licenseService;
            _settingsService = settingsService;
        }

        [HttpGet]
        public ActionResult ActivateInternet()
        {
            return default(ActionResult);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOrChildActionOnly]
        public async Task<ActionResult> ActivateInternetAsync(ActivateViewModel model)
        {
            return default(ActionResult);
        }

        [HttpGet]
        public ActionResult ActivateFile()
        {
            return default(ActionResult);
        }

        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> ActivateFileAsync(ActivateFileViewModel model)
        {
            return default(ActionResult);
        }

        // GET: /Licensing
        [HttpGet]
        public async Task<ActionResult> EditAsync()
        {
            var result = await _licenseService.GetAndValidateLicenseAsync();
            // The validation result is awaited first; the licence is then read separately, and
            // both go into the view model.
            return View("Edit", LicenseMapper.ToViewModel(_licenseService.GetLicense(), result));
        }

        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            return default(ActionResult);
        }
    }
}
