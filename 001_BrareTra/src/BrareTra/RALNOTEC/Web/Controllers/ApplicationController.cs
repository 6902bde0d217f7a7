/*
 * Lets admins list, create, edit inline and delete the tracked applications through
 * IApplicationService, and switch one general setting stored through ISettingsService. Most
 * actions answer AJAX or child requests with partial views or JSON. Writes return a
 * ValidateResult, which Result turns into a JSON object carrying the success flag, the saved id
 * and the error messages. The three overrides let the BasicRulesController base load an
 * application as its rules owner by id and save it back.
 */
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Application;
using NLog;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Controllers
{
   [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.BrareTraAdmin)]
   public class ApplicationController : BasicRulesController
   {
      private static Logger logger;
      private readonly IApplicationService applicationService;
      private readonly ISettingsService settingsService;

      public ApplicationController(IApplicationService applicationService, ISettingsService settingsService)
      {
         this.applicationService = applicationService;
         this.settingsService = settingsService;
      }

      [AjaxOrChildActionOnly]
      public ActionResult ApplicationList(PagingInfo pagingInfo)
      {
         // Every application the service returns becomes a list row holding only its id, process
         // name and track option.
         var items = applicationService.GetAllApplications().Select(a => new ListItemViewModel { ApplicationId = a.ApplicationId, ProcessName = a.ProcessName, TrackOption = a.TrackOption }).ToList();
         return PartialView(items);
      }

      [HttpGet]
      [AjaxOrChildActionOnly]
      public ActionResult Create()
      {
         return PartialView(new EditViewModel());
      }

      [AjaxOrChildActionOnly]
      [HttpPost]
      [ValidateAntiForgeryToken]
      public ActionResult Create(EditViewModel toCreate)
      {
         // When validation fails, the form comes back with the user's input so the errors can be
         // shown, and nothing is saved.
         if (!ModelState.IsValid)
            return PartialView(toCreate);
         // TrackSubmit is the only behavior flag this form sets: true gives TrackSubmit and false
         // gives None. The modification stamp uses server local time and the signed-in user's
         // name.
         var application = new Models.Application { ProcessName = toCreate.ProcessName, Description = toCreate.Description, TrackOption = toCreate.TrackOption, BehaviorFlags = toCreate.TrackSubmit ? PAAppBehaviorFlags.TrackSubmit : PAAppBehaviorFlags.None, DateModified = System.DateTime.Now, UserModified = User.Identity.Name };
         return Result(applicationService.CreateApplication(application));
      }

      [HttpPost]
      [AjaxOnly]
      [ValidateAntiForgeryToken]
      public ActionResult Delete(int id)
      {
         applicationService.DeleteApplication(id);
         return Json(new { Success = true });
      }

      [HttpGet]
      public ActionResult Edit(int id = 0)
      {
         var application = applicationService.GetApplication(id);
         // A null from the service, such as for an id with no record, gives a 404 rather than an
         // empty form.
         if (application == null)
            return HttpNotFound();
         // OwnerId carries the application's id into the form. HasFlag reads only the TrackSubmit
         // bit, so any other bits in BehaviorFlags do not change the checkbox.
         return View(new EditViewModel { OwnerId = application.ApplicationId, ProcessName = application.ProcessName, Description = application.Description, TrackOption = application.TrackOption, TrackSubmit = application.BehaviorFlags.HasFlag(PAAppBehaviorFlags.TrackSubmit), DateModified = application.DateModified, UserModified = application.UserModified });
      }

      [HttpGet]
      public ActionResult Index()
      {
         // If the settings or their general section are missing, the defaults of a new
         // GeneralSettings are shown.
         var general = settingsService.GetAllSettings(false)?.GeneralSettings ?? new GeneralSettings();
         return View(new IndexViewModel { TrackOnlyListed = general.AppTrackOnly });
      }

      [HttpPost]
      [ValidateAntiForgeryToken]
      [AjaxOnly]
      public ActionResult UpdateInline(int id, string name, string value)
      {
         var application = applicationService.GetApplication(id);
         if (application == null)
            return HttpNotFound();
         // name picks the single field the inline editor changed. The value arrives as text and is
         // converted for each field.
         switch (name)
         {
            case "ProcessName": application.ProcessName = value; break;
            case "Description": application.Description = value; break;
            // Enum.Parse accepts a member name or a numeric string such as "1". Text that is
            // neither throws.
            case "TrackOption": application.TrackOption = (PATrackOption)System.Enum.Parse(typeof(PATrackOption), value); break;
            // This replaces the whole BehaviorFlags value, so "false" clears every flag and not
            // just TrackSubmit.
            case "TrackSubmit": application.BehaviorFlags = bool.Parse(value) ? PAAppBehaviorFlags.TrackSubmit : PAAppBehaviorFlags.None; break;
            // Any other field name gets a 404, and nothing is saved.
            default: return HttpNotFound();
         }
         application.DateModified = System.DateTime.Now;
         application.UserModified = User.Identity.Name;
         return Result(applicationService.UpdateApplication(application));
      }

      [HttpPost]
      [AjaxOnly]
      [ValidateAntiForgeryToken]
      public ActionResult UpdateTrackOnlyListed(bool value)
      {
         // The current general settings are read first, so only AppTrackOnly changes and the other
         // general values are written back as read.
         var general = settingsService.GetAllSettings(false)?.GeneralSettings ?? new GeneralSettings();
         general.AppTrackOnly = value;
         var result = settingsService.UpdateGeneralSettings(general);
         // The cache refresh runs whether or not the update succeeded, so later reads see the
         // stored state.
         CachedSettings.RefreshSettings();
         return Result(result);
      }

      protected override BasicRulesOwner GetRulesOwner(int id, string key = "")
      {
         return applicationService.GetApplication(id);
      }

      /// <summary>
      /// Returns the application together with a new, empty CostModifier. No modifier is loaded for
      /// applications.
      /// </summary>
      protected override BasicRulesOwner GetRulesOwnerAndModifier(int id, out CostModifier modifier, string key = "")
      {
         var costModifier = new CostModifier();
         var application = applicationService.GetApplication(id);
         modifier = costModifier;
         return application;
      }

      protected override ValidateResult UpdateRulesOwner(BasicRulesOwner updated, int id, string key = "")
      {
         // The cast expects the owner passed back to be the Application that GetRulesOwner
         // returned.
         return applicationService.UpdateApplication((Models.Application)updated);
      }

      private ActionResult Result(ValidateResult result)
      {
         // Each error is reduced to its message. The anonymous members serialize as Success, Id
         // and Errors.
         return Json(new { result.Success, Id = result.SavedId, Errors = result.Errors.Select(e => e.Message) });
      }
   }
}
