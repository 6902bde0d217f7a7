using System.Configuration;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.RemotePrint;
using BrareTra.RALNOTEC.Web.ViewModels.TorvibexIntegration;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The admin site's cloud integration screens (issue 8): Torvibex, against the hub stand-in; remote print's
    /// stored settings.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        private TorvibexSettingsViewModel TorvibexSettingsShown(out bool registered)
        {
            var edit = (ViewResult)Controller<TorvibexIntegrationController>().Edit();
            registered = (bool)edit.ViewBag.Registered;
            return ((EditViewModel)edit.Model).SettingsViewModel;
        }

        [Fact]
        public void TorvibexSettingIsSavedAndReadBack()
        {
            Assert.True((bool)Field(Controller<TorvibexIntegrationController>().UpdateInline(0, "Filter", "^Cloud-"), "success"));

            bool registered;
            Assert.Equal("^Cloud-", TorvibexSettingsShown(out registered).Filter);
        }

        [Fact]
        public void TorvibexIntegrationRegistersWithTheHubAndUnregisters()
        {
            using (var hub = new TorvibexHubStandIn.TorvibexHub(ConfigurationManager.AppSettings["TorvibexServerUrl"]))
            {
                hub.AddActivationKey("ACT-1");
                var unknown = Controller<TorvibexIntegrationController>();
                Assert.IsType<PartialViewResult>(unknown.EnableIntegration(new EnableIntegrationViewModel { ActivationKey = "ACT-2", DeviceFilter = "^Cloud-" }));
                Assert.False(unknown.ModelState.IsValid);

                Assert.IsType<RedirectToRouteResult>(Controller<TorvibexIntegrationController>().EnableIntegration(new EnableIntegrationViewModel { ActivationKey = "ACT-1", DeviceFilter = "^Cloud-" }));
                bool registered;
                var shown = TorvibexSettingsShown(out registered);
                Assert.True(registered);
                Assert.True(shown.IntegrationEnabled);
                Assert.Equal(new SettingsService().GetSystemId(), hub.Sites[shown.TorvibexKey]);

                Assert.True((bool)Field(Controller<TorvibexIntegrationController>().DisableIntegration(), "success"));
                Assert.False(TorvibexSettingsShown(out registered).IntegrationEnabled);
                Assert.False(registered);
                Assert.Empty(hub.Sites);
            }
        }

        [Fact]
        public void RemotePrintSettingIsSavedAndReadBack()
        {
            Assert.True((bool)Field(Controller<RemotePrintController>().UpdateInlineRemotePrintService(0, "RemotePrintServiceEnabled", "true"), "success"));

            Assert.True(((RemotePrintSettingViewModel)((ViewResult)Controller<RemotePrintController>().Setting()).Model).RemotePrintServiceEnabled);
        }
    }
}
