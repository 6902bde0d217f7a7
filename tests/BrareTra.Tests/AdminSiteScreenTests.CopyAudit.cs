/*
 * Checks the copy audit simple copy activity. A copier device is stored straight through a
 * repository in a unit of work. The activity is then posted through
 * CopyAuditController.EditSimpleCopyActivity and read back by its GET overload on a new controller
 * each time. Reading back shows what was stored, what a refused post left unchanged, and that the
 * office kind edits the same record.
 */
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.CopyAuditModels;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.CopyAudit;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The copy audit copiers' simple copy activity (CopyAuditController.EditSimpleCopyActivity).
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        /// <summary>
        /// Casts a GET result to its view model. This throws if the action returned anything but a
        /// ViewResult.
        /// </summary>
        private static SimpleActivityViewModel CopyActivity(ActionResult shown)
        {
            return (SimpleActivityViewModel)((ViewResult)shown).Model;
        }

        [Fact]
        public void CopyAuditCopiersCopyActivityIsSavedInItsRecordAndShownAgainANegativeChargeRefused()
        {
            // MapToDevice turns the copier into the device row. The repository's Create sets its
            // DeviceId.
            var device = new Copier { Name = "Copy room", Terminal = "T1" }.MapToDevice();
            using (var unitOfWork = new UnitOfWorkFactory().CreateUnitOfWork())
            {
                new RepositoryFactory().Create<ICopierRepository>(unitOfWork).Create(device);
                // Commit stores the device before any controller looks it up.
                unitOfWork.Commit();
            }

            // A device with no activity yet shows an empty form, so Name is null.
            Assert.Null(CopyActivity(Controller<CopyAuditController>().EditSimpleCopyActivity(device.DeviceId)).Name);
            Controller<CopyAuditController>().EditSimpleCopyActivity(new SimpleActivityViewModel { Id = device.DeviceId, Type = ActivityTypes.ManualCopy, Name = "Copies", BWCost = 0.1m, ColorCost = 0.5m });
            var shown = CopyActivity(Controller<CopyAuditController>().EditSimpleCopyActivity(device.DeviceId));
            Assert.Equal(new object[] { "Copies", 0.1m, 0.5m }, new object[] { shown.Name, shown.BWCost, shown.ColorCost });

            var refused = Controller<CopyAuditController>();
            // BWCost -1 is refused through ModelState, and the stored 0.1 below is unchanged.
            refused.EditSimpleCopyActivity(new SimpleActivityViewModel { Id = device.DeviceId, Type = ActivityTypes.ManualCopy, Name = "Copies", BWCost = -1 });
            Assert.False(refused.ModelState.IsValid);
            Assert.Equal(0.1m, CopyActivity(Controller<CopyAuditController>().EditSimpleCopyActivity(device.DeviceId)).BWCost);

            // the dialog's office kind edits the same copy activity (no second one)
            Controller<CopyAuditController>().EditSimpleCopyActivity(new SimpleActivityViewModel { Id = device.DeviceId, Type = ActivityTypes.OfficeActivity, Name = "Office copies", BWCost = 0.2m, ColorCost = 0.5m });
            // Read as the office kind, the form shows the new name. Read as the default kind, it
            // shows the new 0.2, which proves there is one record.
            Assert.Equal("Office copies", CopyActivity(Controller<CopyAuditController>().EditSimpleCopyActivity(device.DeviceId, ActivityTypes.OfficeActivity)).Name);
            Assert.Equal(0.2m, CopyActivity(Controller<CopyAuditController>().EditSimpleCopyActivity(device.DeviceId)).BWCost);
        }
    }
}
