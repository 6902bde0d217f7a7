/*
 * Shows and saves the single manual copy activity of a copy audit copier. Both actions load the
 * copier through GetCopier, which returns null for a missing record or a copier of another type,
 * so either action answers 404 in that case. The GET fills the view model from the copier's manual
 * copy activity, if it has one. The POST copies the posted fields onto that activity, creating it
 * when absent, and runs the copier's own validation. Only when validation passes does it store the
 * remapped Config, in a second unit of work. Both actions return the same view, so the form
 * redisplays with the posted values.
 */
using System.Web.Mvc;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.CopyAuditModels;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.CopyAudit;
using BrareTra.Web.Infrastructure;
using Copier = BrareTra.RALNOTEC.CopyAuditModels.Copier;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// A copy audit copier's simple copy activity, shown and saved in the EditSimpleCopyActivity
    /// dialog (its form posts to /CopyAudit/EditSimpleCopyActivity). The copier's activities are kept
    /// in its record's Config (CopyAuditModels.Copier.MapFromDevice/MapToDevice); the dialog's kind (Type)
    /// names only its heading: whatever the kind, it edits the copier's one copy activity.
    /// </summary>
    // copiers are managed with the printers; no copy audit code names a licence feature
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManagePrinters)]
    public class CopyAuditController : BaseController
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IRepositoryFactory _repositoryFactory;

        public CopyAuditController(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _repositoryFactory = repositoryFactory;
        }

        [HttpGet]
        public ActionResult EditSimpleCopyActivity(int id, ActivityTypes type = ActivityTypes.ManualCopy)
        {
            var copier = GetCopier(id);
            if (copier == null)
                return HttpNotFound();

            var model = new SimpleActivityViewModel { Id = id, Type = type };
            // The requested type only sets the heading; the activity read is always the manual
            // copy one, so type=ManualScan still shows the copy costs.
            var activity = copier.FindActivity(ActivityTypes.ManualCopy) as ManualCopyActivity;
            if (activity != null)
            {
                model.Name = activity.Description;
                model.AuthentType = activity.AuthentType;
                model.BWCost = activity.BWCost;
                model.ColorCost = activity.ColorCost;
            }

            return View(model);
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult EditSimpleCopyActivity(SimpleActivityViewModel model)
        {
            var copier = GetCopier(model.Id);
            if (copier == null)
                return HttpNotFound();

            if (ModelState.IsValid)
            {
                var activity = copier.FindActivity(ActivityTypes.ManualCopy) as ManualCopyActivity;
                if (activity == null)
                {
                    activity = new ManualCopyActivity();
                    // Guards against a null list so the new activity can be added to the copier
                    // before it is validated and saved.
                    copier.Activities = copier.Activities ?? new System.Collections.Generic.List<Activity>();
                    copier.Activities.Add(activity);
                }

                activity.Description = model.Name;
                activity.AuthentType = model.AuthentType;
                activity.BWCost = model.BWCost;
                activity.ColorCost = model.ColorCost;

                // Validation covers the whole copier after the edit. Its errors go into ModelState
                // even when it succeeds, and an error with no field name goes under the empty key
                // as a form-level message.
                var result = copier.Validate();
                foreach (var error in result.Errors)
                    ModelState.AddModelError(error.Field ?? "", error.Message);
                if (result.Success)
                {
                    using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                    {
                        // Only the Config rebuilt from the edited copier is written to the device
                        // record, and the commit makes the change persist.
                        _repositoryFactory.Create<ICopierRepository>(unitOfWork).UpdateConfiguration(copier.DeviceId, copier.MapToDevice().Config);
                        unitOfWork.Commit();
                    }
                }
            }

            return View(model);
        }

        /// <summary>
        /// The copy audit copier of the given record, or null.
        /// </summary>
        private Copier GetCopier(int deviceId)
        {
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var device = _repositoryFactory.Create<ICopierRepository>(unitOfWork).Get(deviceId);
                // Mapping happens inside the using block, so it runs before the unit of work is
                // disposed.
                return device == null || device.CopierType != PACopierType.CopyAudit ? null : Copier.MapFromDevice(device);
            }
        }
    }
}
