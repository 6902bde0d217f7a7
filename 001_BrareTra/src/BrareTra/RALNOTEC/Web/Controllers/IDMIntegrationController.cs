/*
 * Admin pages that register this installation with the IDM service and manage its stored upload
 * settings. Edit loads the local device settings, flags whether they hold an integration token,
 * and maps them into a form model. EnableIntegrationAsync and DisableIntegration register and
 * unregister through the service. UpdateInline edits one setting at a time by round-tripping
 * through the mapper: stored task, form model, bound field, back to task, then save. The settings
 * are a LocalDeviceUpload task, fetched by id through the base controller's task service.
 */
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.IDMIntegration;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.ViewModels;
using BrareTra.RALNOTEC.Web.ViewModels.IDMIntegration;
using BrareTra.Web.Infrastructure;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Every action here requires the BrareTraAdmin policy, including the read-only GET pages.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.BrareTraAdmin)]
    public class IDMIntegrationController : BaseTaskController
    {
        private IIDMIntegrationService idmService;

        public IDMIntegrationController(
            IIDMIntegrationService idmService,
            ISettingsRetrieveService settingsService,
            IPATaskService taskService,
            INotifyTaskService notifyService
            ) : base(taskService, notifyService, settingsService)
        {
            this.idmService = idmService;
        }


        [HttpGet]
        public ActionResult Edit()
        {
            var upload = idmService.GetLocalDeviceSettings();
            // Registration is judged only by a non-empty integration token, so a null token and an
            // empty token both count as not registered.
            ViewBag.Registered = !string.IsNullOrEmpty(upload.IntegrationToken);
            return View(new EditViewModel { IntegrationSettings = new IDMIntegrationSettingsMapper(idmService).MapToModel(upload) });
        }

        [HttpGet]
        public ActionResult EnableIntegration()
        {
            return PartialView(new EnableIntegrationViewModel());
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public async Task<ActionResult> EnableIntegrationAsync(EnableIntegrationViewModel viewModel)
        {
            // Invalid form input skips the remote registration call and yields a badData result.
            // The client therefore gets the same success and errors JSON shape either way.
            var result = ModelState.IsValid ? await idmService.RegisterAsync(viewModel.IDMUserName, viewModel.IDMPassword, viewModel.IDMSiteActivationKey, viewModel.ClientLocation) : new ValidateResult(ValidateResultType.badData);
            return Json(new { success = result.Success, errors = result.Errors });
        }

        [ValidateAntiForgeryToken]
        [AjaxOnly]
        [HttpPost]
        public ActionResult DisableIntegration()
        {
            var result = idmService.UnRegister();
            return Json(new { success = result.Success, errors = result.Errors });
        }

        [ValidateAntiForgeryToken]
        [AjaxOnly]
        [HttpPost]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            // the field is set on the settings' form model (its checks), then copied onto the stored task
            var upload = getUpload(id);
            var mapper = new IDMIntegrationSettingsMapper(idmService);
            var model = mapper.MapToModel(upload);
            // Only the named property is bound. Its value comes from a one-entry collection
            // holding the posted string, parsed with the current culture, so the other fields keep
            // their mapped values.
            if (!TryUpdateModel(model, new[] { name }, new NameValueCollectionValueProvider(new NameValueCollection { { name, value } }, CultureInfo.CurrentCulture)))
                return Json(new { success = false, errors = ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage) });
            // The task is changed only after binding succeeds, so a rejected value never reaches
            // UpdateLocalDeviceSettings.
            mapper.MapToDomain(upload, model);
            var result = idmService.UpdateLocalDeviceSettings(upload);
            return Json(new { success = result.Success, errors = result.Errors });
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult UploadNow()
        {
            // Waits on the asynchronous upload before replying. The reply carries its success
            // flag, its errors and TotalUploaded as uploaded.
            var result = idmService.UploadLocalDevicesAsync().Result;
            return Json(new { success = result.Success, errors = result.Errors, uploaded = result.TotalUploaded }, JsonRequestBehavior.AllowGet);
        }

        private LocalDeviceUpload getUpload(int id)
        {
            // The cast requires the task with this id to be a LocalDeviceUpload; a task of any
            // other type throws InvalidCastException.
            return (LocalDeviceUpload)_taskService.GetTask(id);
        }
    }
}
