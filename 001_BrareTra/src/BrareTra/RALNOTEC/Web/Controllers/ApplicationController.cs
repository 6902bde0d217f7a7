using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Application;
using NLog;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Controllers
{
   /// <summary>
   /// The admin policy applies to every action here, including the rule actions inherited from
   /// BasicRulesController.
   /// </summary>
   [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.BrareTraAdmin)]
   public class ApplicationController : BasicRulesController
   {
      private static Logger logger;
      private readonly IApplicationService applicationService;
      private readonly ISettingsService settingsService;

      /// <summary>
      /// Can only be reached by an AJAX request or as a child action, not by browsing to it
      /// directly.
      /// </summary>
      [AjaxOrChildActionOnly]
      public ActionResult ApplicationList(PagingInfo pagingInfo)
      {
         return null;
      }

      [HttpGet]
      [AjaxOrChildActionOnly]
      public ActionResult Create()
      {
         return null;
      }

      [AjaxOrChildActionOnly]
      [HttpPost]
      [ValidateAntiForgeryToken]
      public ActionResult Create(EditViewModel toCreate)
      {
         return null;
      }

      /// <summary>
      /// Delete must be an AJAX POST and must carry the anti-forgery token.
      /// </summary>
      [HttpPost]
      [AjaxOnly]
      [ValidateAntiForgeryToken]
      public ActionResult Delete(int id)
      {
         return null;
      }

      [HttpGet]
      public ActionResult Edit(int id = 0)
      {
         return null;
      }

      [HttpGet]
      public ActionResult Index()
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

      [HttpPost]
      [AjaxOnly]
      [ValidateAntiForgeryToken]
      public ActionResult UpdateTrackOnlyListed(bool value)
      {
         return null;
      }

      protected override BasicRulesOwner GetRulesOwner(int id, string key = "")
      {
         return null;
      }

      protected override BasicRulesOwner GetRulesOwnerAndModifier(int id, out CostModifier modifier, string key = "")
      {
         // Every call gets a new CostModifier with its default values. C# requires the out
         // parameter to be assigned before the method returns.
         var costModifier = new CostModifier();
         var application = applicationService.GetApplication(id);
         modifier = costModifier;
         // The application is returned as the rules owner, so the application type must derive
         // from BasicRulesOwner.
         return application;
      }

      protected override ValidateResult UpdateRulesOwner(BasicRulesOwner updated, int id, string key = "")
      {
         return null;
      }
   }
}
