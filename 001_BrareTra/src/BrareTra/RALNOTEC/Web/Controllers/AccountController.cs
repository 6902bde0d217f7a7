using System.Resources;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;
// ReSharper disable UnusedAutoPropertyAccessor.Local

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Every action here requires the Analyze licence feature. The attribute checks this before any
    /// action runs, so the actions do not repeat the check.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequireFeature = PALicenseFeatures.Analyze)]
    public class AccountController : InlineUpdateController
    {
        private readonly ISettingsRetrieveService _settingsService;

        /// <summary>
        /// NoInlining stops the JIT from inlining this constructor into the code that creates the
        /// controller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AccountController(IUserService userService, ISettingsRetrieveService settingsService)
        {
        }

        // GET: /Account/Edit
        [System.Web.Mvc.HttpGet]
        public ActionResult Edit()
        {
            return default(ActionResult);
        }
        
        // GET: /Account/ShowUserPin
        [AjaxOnly]
        [HttpGet]
        public ActionResult ShowUserPin()
        {
            return default(ActionResult);
        }        

        // POST: /Account/UpdatePreferencesInline
        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UpdatePreferencesInline(string name, string value)
        {
            // Only Ajax POSTs that carry a valid anti-forgery token reach this. It receives one
            // field name and its new value per call.
            return default(ActionResult);
        }

        // POST: /Account/UpdateUserSettingsInline
        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateUserSettingsInline(string name, string value)
        {
            // This has the same Ajax, POST and anti-forgery rules as the preferences update, but
            // applies to user settings instead of preferences.
            return default(ActionResult);
        }        

        private User GetUser(int value)
        {
            return default(User);
        }
    }
}
