/*
 * Drives the generic embedded device controller as the admin screens do and checks what each
 * action returns. RegisterCopier hands a ready-built create model to Create, and EmbeddedDevices
 * reads the list partial back as plain items. Together they let each test register copiers and
 * then assert on the listing, the grid, the edit page and the configuration. The tests cover
 * registering, listing and deleting a device, the per-type serial number rule, inline edits, and
 * assigning a release queue and copying a copier's settings into a profile.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDevice;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The embedded devices screen: register, list and delete copiers.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        /// <summary>
        /// Model binding is skipped, so only the controller's own checks apply. A refused create
        /// comes back as a PartialViewResult, and a stored one carries OperationSucceeded and
        /// EditId.
        /// </summary>
        private ActionResult RegisterCopier(PACopierType type, string name, string serialNumber)
        {
            return Controller<EmbeddedDeviceController>().Create(new CreateViewModel { Type = type, Name = name, SerialNumber = serialNumber });
        }

        /// <summary>
        /// Any result other than a partial view gives an empty list. Once the last device is gone,
        /// EmbeddedList returns an EmptyResult, so callers get zero items instead of a cast
        /// failure.
        /// </summary>
        private List<CopierListItemViewModel> EmbeddedDevices()
        {
            var list = Controller<EmbeddedDeviceController>().EmbeddedList();
            return list is PartialViewResult view ? ((IEnumerable<CopierListItemViewModel>)view.Model).ToList() : new List<CopierListItemViewModel>();
        }

        [Fact]
        public void EmbeddedDeviceIsRegisteredListedAndDeleted()
        {
            // through the register page: its brand select offers the copier types, and its fields post as named
            var form = (CreateViewModel)((PartialViewResult)Controller<EmbeddedDeviceController>().Create(PACopierType.XeroxEmbedded)).Model;
            // The option value is the numeric enum value, which is the same number posted as
            // EmbeddedDevice.BrandId below.
            Assert.Contains("value=\"" + (long)PACopierType.XeroxEmbedded + "\" selected=\"selected\">XEROX", form.EmbeddedDevice.BrandOptionsHTML);
            // The keys carry the EmbeddedDevice. prefix the rendered form uses, so binding fills
            // the nested model and not the flat Type/Name/SerialNumber that RegisterCopier sets.
            var devices = WithForm(Controller<EmbeddedDeviceController>(), "EmbeddedDevice.BrandId", ((long)PACopierType.XeroxEmbedded).ToString(),
                "EmbeddedDevice.Model", "Floor 2 MFP", "EmbeddedDevice.SerialNumber", "X123", "EmbeddedDevice.IPAddress", "mfp2.local");
            // DefaultModelBinder runs by hand with the controller's own value provider and
            // ModelState, so any binding error lands in the ModelState that Create then checks.
            var binding = new ModelBindingContext { ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(CreateViewModel)), ValueProvider = devices.ValueProvider, ModelState = devices.ModelState };
            var registered = devices.Create((CreateViewModel)new DefaultModelBinder().BindModel(devices.ControllerContext, binding));

            Assert.True((bool)Field(registered, "OperationSucceeded"));
            // Single() also proves the post stored exactly one device, under the EditId that
            // Create returned.
            var listed = EmbeddedDevices().Single();
            Assert.Equal((int)Field(registered, "EditId"), listed.DeviceId);
            Assert.Equal(("Floor 2 MFP", PACopierType.XeroxEmbedded, "X123"), (listed.Name, listed.Type, listed.SerialNumber));
            // The grid items are untyped, hence dynamic. The IPAddress posted in the form shows
            // here and again as the copier's Host.
            var page = (BrareTra.Web.Infrastructure.PA7WebGridPage)((ViewResult)Controller<EmbeddedDeviceController>().Index()).Model;
            Assert.Equal(("X123", "mfp2.local"), ((string)((dynamic)page.Items.Single()).SerialNumber, (string)((dynamic)page.Items.Single()).IPAddress));
            Assert.Equal("Edit", ((RedirectToRouteResult)Controller<EmbeddedDeviceController>().EmbeddedDeviceGrid(listed.DeviceId)).RouteValues["action"]);
            Assert.Equal("mfp2.local", ((BrareTra.RALNOTEC.Embedded.EmbeddedCopier)((PartialViewResult)Controller<EmbeddedDeviceController>().CustomConfiguration(listed.DeviceId)).Model).Host);

            // Delete reports Success as the string "True", while Create's OperationSucceeded is a
            // bool. Deleting the same id again gives HttpUnauthorizedResult.
            Assert.Equal("True", Field(Controller<EmbeddedDeviceController>().Delete(listed.DeviceId), "Success"));
            Assert.IsType<EmptyResult>(Controller<EmbeddedDeviceController>().EmbeddedList());
            Assert.IsType<HttpUnauthorizedResult>(Controller<EmbeddedDeviceController>().Delete(listed.DeviceId));
        }

        [Fact]
        public void EmbeddedDeviceRegistrationRefusesATakenSerialNumberOfItsTypeAndAMissingName()
        {
            RegisterCopier(PACopierType.XeroxEmbedded, "Floor 2 MFP", "X123");

            var devices = Controller<EmbeddedDeviceController>();
            // Serial numbers compare without regard to case. x123 clashes with X123 of the same
            // type, so the form comes back with an invalid ModelState.
            Assert.IsType<PartialViewResult>(devices.Create(new CreateViewModel { Type = PACopierType.XeroxEmbedded, Name = "Floor 3 MFP", SerialNumber = "x123" }));
            Assert.False(devices.ModelState.IsValid);
            // A whitespace-only name is refused as well, even though the serial K1 is free.
            Assert.IsType<PartialViewResult>(RegisterCopier(PACopierType.KyoceraEmbedded, " ", "K1"));
            // the same serial number on another maker's copier is another device
            Assert.True((bool)Field(RegisterCopier(PACopierType.HPEmbedded, "Floor 3 MFP", "X123"), "OperationSucceeded"));

            // Neither refused registration stored anything.
            Assert.Equal(new[] { "Floor 2 MFP", "Floor 3 MFP" }, EmbeddedDevices().Select(d => d.Name));
        }

        [Fact]
        public void EmbeddedDeviceIsEditedInPlaceButNotOntoAnotherCopiersSerialNumber()
        {
            int floor2 = (int)Field(RegisterCopier(PACopierType.XeroxEmbedded, "Floor 2 MFP", "X123"), "EditId");
            int floor3 = (int)Field(RegisterCopier(PACopierType.XeroxEmbedded, "Floor 3 MFP", "X456"), "EditId");

            Assert.Equal("True", Field(Controller<EmbeddedDeviceController>().UpdateInline(floor2, "Name", "Lobby MFP"), "Success"));
            // Re-saving a device's own serial number is allowed, so the uniqueness check skips the
            // device being edited.
            Assert.Equal("True", Field(Controller<EmbeddedDeviceController>().UpdateInline(floor2, "SerialNumber", "X123"), "Success"));
            // A refusal's Success is a bool false, unlike the "True" string a successful inline
            // edit returns.
            Assert.False((bool)Field(Controller<EmbeddedDeviceController>().UpdateInline(floor3, "SerialNumber", "X123"), "Success"));

            var copier = (BrareTra.RALNOTEC.Embedded.EmbeddedCopier)((ViewResult)Controller<EmbeddedDeviceController>().Edit(floor2)).Model;
            Assert.Equal(("Lobby MFP", "X123"), (copier.Name, copier.SerialNumber));
            Assert.Equal("X456", EmbeddedDevices().Single(d => d.DeviceId == floor3).SerialNumber);
        }

        [Fact]
        public void EmbeddedDeviceReleasesAQueueAndItsSettingsBecomeAProfileOfItsOwn()
        {
            int copier = (int)Field(RegisterCopier(PACopierType.XeroxEmbedded, "Floor 2 MFP", "X100"), "EditId");
            // The queue is created through IQueueService, outside the screens, and its id is read
            // back from the same object after CreateQueue.
            var held = new BrareTra.RALNOTEC.DataLayer.Queue { PrintSpoolName = "Floor2Release", PcLogin = "Floor2Release", QueueType = PAQueueType.SecureHold };
            _kernel.Get<BrareTra.RALNOTEC.DataLayer.IQueueService>().CreateQueue(held);
            int queue = held.QueueId;
            // A second queue, Floor2Direct, gives the queue list below one queue to leave out.
            HeldJobQueue("Floor2Direct");

            // The POST overload assigns the queue, and the GET overload with the copier id reads
            // the assignment back as the form.
            Assert.True((bool)Field(Controller<EmbeddedDeviceController>().SetReleaseQueue(new SetQueueViewModel { ReleaseForCopierId = copier, QueueId = queue }), "Success"));
            var form = (SetQueueViewModel)((PartialViewResult)Controller<EmbeddedDeviceController>().SetReleaseQueue(copier)).Model;
            Assert.Equal((queue, "Floor2Release", copier), (form.QueueId, form.CurrentQueueName, form.ReleaseForCopierId));
            // only a queue that holds jobs is offered
            Assert.Equal(new[] { "Floor2Release" }, form.QueueList.Select(q => q.Text));

            // The copy is a new named profile that the copier then points at. The edit page shows
            // the profile id while the release queue stays set.
            var copied = Controller<EmbeddedDeviceController>().CopierToProfile(new BrareTra.RALNOTEC.Web.ViewModels.Embedded.CopyViewModel { EmbeddedId = copier, Name = "Floor 2 settings" });
            Assert.True((bool)Field(copied, "OperationSucceeded"));
            var edited = (BrareTra.RALNOTEC.Embedded.EmbeddedCopier)((ViewResult)Controller<EmbeddedDeviceController>().Edit(copier)).Model;
            Assert.Equal(((int)Field(copied, "EditId"), (int?)queue), (edited.ProfileId, edited.ReleaseToQueueId));
            // the name is taken now; no profile holds an HP copier's settings
            Assert.False((bool)Field(Controller<EmbeddedDeviceController>().CopierToProfile(new BrareTra.RALNOTEC.Web.ViewModels.Embedded.CopyViewModel { EmbeddedId = copier, Name = "Floor 2 settings" }), "OperationSucceeded"));
            int hp = (int)Field(RegisterCopier(PACopierType.HPEmbedded, "Floor 3 MFP", "H100"), "EditId");
            Assert.False((bool)Field(Controller<EmbeddedDeviceController>().CopierToProfile(new BrareTra.RALNOTEC.Web.ViewModels.Embedded.CopyViewModel { EmbeddedId = hp, Name = "Floor 3 settings" }), "OperationSucceeded"));
        }
    }
}
