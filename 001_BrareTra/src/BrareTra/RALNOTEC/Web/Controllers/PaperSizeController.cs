/*
 * Serves the pages and AJAX actions that list, create, edit, reorder and delete paper sizes, all
 * through the injected paper size service. Create and Update map the form's view model to a domain
 * object with PaperSizeMapper, stamp it with the current time and user name, and pass it to the
 * service. The service's validation errors go into ModelState, so the same view is returned with
 * those errors shown. The class attribute limits every action to the printer-management policy and
 * the suite license feature.
 */
using System.Web.Mvc;
using NLog;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
using BrareTra.RALNOTEC.Web.ViewModels.PaperSize;
using System.Linq;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    [AuthorizeQUASATOSecurity(RequirePolicy = Models.PAPolicies.CanManagePrinters,RequireFeature = PALicenseFeatures.Suite)]
    public class PaperSizeController : InlineUpdateController
    {
        private IPaperSizeService _paperSizeService;
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public PaperSizeController(IPaperSizeService paperSizeService)
        {
            this._paperSizeService = paperSizeService;
        }

        [HttpGet]
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult PaperSizeList(PagingInfo pagingInfo)
        {
            // Each paper size the service returns is mapped to a view model, so the list view
            // never gets domain objects.
            return View(new PaperSizeList { PaperSizes = _paperSizeService.GetAllPaperSizes().Select(p => new PaperSizeMapper().MapToModel(p)).ToList() });
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult Create()
        {
            return View(new PaperSizeViewModel());
        }

        [ValidateAntiForgeryToken]
        [AjaxOrChildActionOnly]
        [HttpPost]
        public ActionResult Create(PaperSizeViewModel toCreate)
        {
            if (ModelState.IsValid)
            {
                var paperSize = new PaperSizeMapper().MapToDomain(toCreate);
                // DateTime.Now is the server's local time, not UTC.
                paperSize.DateModified = System.DateTime.Now;
                paperSize.UserModified = User.Identity.Name;
                AddErrors(_paperSizeService.Create(paperSize));
                // The id is read back from the domain object after Create, so the re-rendered form
                // carries any id set during creation.
                toCreate.PaperSizeId = paperSize.PaperSizeId;
            }

            // The view is returned whether validation passed or failed, so errors appear on the
            // form just posted.
            return View(toCreate);
        }

        [ValidateAntiForgeryToken]
        [AjaxOnly]
        [HttpPost]
        public ActionResult UpdateListPosition(int paperSizeId, string orderAction)
        {
            
            _paperSizeService.UpdateListPosition(paperSizeId, GetOrderActionEnumValue(orderAction));

            return Content("Success", "text/html");
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult Edit(int id)
        {
            return View(new PaperSizeMapper().MapToModel(_paperSizeService.Get(id)));
        }

        [ValidateAntiForgeryToken]
        [AjaxOnly]
        [HttpPost]
        public ActionResult Delete(int id)
        {
            _paperSizeService.Delete(id);
            return Content("Success", "text/html");
        }

        [ValidateAntiForgeryToken]
        [AjaxOrChildActionOnly]
        [HttpPost]
        public ActionResult Update(PaperSizeViewModel toUpdate)
        {
            if (ModelState.IsValid)
            {
                var paperSize = _paperSizeService.Get(toUpdate.PaperSizeId);
                // The stored entity is loaded and filled in place, unlike Create, which builds a
                // new object from the form.
                new PaperSizeMapper().MapToDomain(paperSize, toUpdate);
                paperSize.DateModified = System.DateTime.Now;
                paperSize.UserModified = User.Identity.Name;
                AddErrors(_paperSizeService.Update(paperSize));
            }

            return View(toUpdate);
        }

        /// <summary>
        /// The service's validation errors go to the form.
        /// </summary>
        private void AddErrors(ValidateResult result)
        {
            // A null Field becomes the empty key, which MVC treats as a model-level error for the
            // validation summary.
            foreach (var error in result.Errors)
                ModelState.AddModelError(error.Field ?? "", error.Message);
        }
    }
}
