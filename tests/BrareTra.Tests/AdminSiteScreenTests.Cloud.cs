/*
 * Exercises the admin controllers for the hub integration, remote print settings, Google Cloud
 * Print enablement and queue registration, taking a fresh controller from Controller<T>() for each
 * step and reading results back through the edit or list actions. The hub and Google cloud objects
 * are opened in using blocks, so the external endpoints exist only inside each test. Registrations
 * are checked both on those objects (Sites, Printers) and in what the stored settings report
 * afterwards. GoogleEnabled stores the client id and secret before posting the consent code, and
 * each test that needs an enabled integration calls it first.
 */
using System.Configuration;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using Ninject;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.RemotePrint;
using BrareTra.RALNOTEC.Web.ViewModels.SecureSettings;
using BrareTra.RALNOTEC.Web.ViewModels.TorvibexIntegration;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The admin site's cloud integration screens: Torvibex, against the hub stand-in; remote print's
    /// stored settings.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        /// <summary>
        /// Opens the edit screen once and returns two things from that single call: the Registered
        /// flag from the ViewBag through the out parameter, and the settings view model.
        /// </summary>
        private TorvibexSettingsViewModel TorvibexSettingsShown(out bool registered)
        {
            var edit = (ViewResult)Controller<TorvibexIntegrationController>().Edit();
            registered = (bool)edit.ViewBag.Registered;
            return ((EditViewModel)edit.Model).SettingsViewModel;
        }

        [Fact]
        public void TorvibexSettingIsSavedAndReadBack()
        {
            // Row id 0 with a field name and value is the inline-edit shape; reading the value
            // back through a fresh controller's Edit shows it was stored, not only held by the
            // controller that saved it.
            Assert.True((bool)Field(Controller<TorvibexIntegrationController>().UpdateInline(0, "Filter", "^Cloud-"), "success"));

            bool registered;
            Assert.Equal("^Cloud-", TorvibexSettingsShown(out registered).Filter);
        }

        [Fact]
        public void TorvibexIntegrationRegistersWithTheHubAndUnregisters()
        {
            // The hub listens on the URL the configuration gives the application, so the
            // controller's calls reach this object; disposing it at the end of the block stops it.
            using (var hub = new TorvibexHubStandIn.TorvibexHub(ConfigurationManager.AppSettings["TorvibexServerUrl"]))
            {
                // Only ACT-1 is known to the hub, so ACT-2 below is rejected: the controller
                // redisplays the form as a partial view with a model error instead of redirecting.
                hub.AddActivationKey("ACT-1");
                var unknown = Controller<TorvibexIntegrationController>();
                Assert.IsType<PartialViewResult>(unknown.EnableIntegration(new EnableIntegrationViewModel { ActivationKey = "ACT-2", DeviceFilter = "^Cloud-" }));
                Assert.False(unknown.ModelState.IsValid);

                Assert.IsType<RedirectToRouteResult>(Controller<TorvibexIntegrationController>().EnableIntegration(new EnableIntegrationViewModel { ActivationKey = "ACT-1", DeviceFilter = "^Cloud-" }));
                bool registered;
                var shown = TorvibexSettingsShown(out registered);
                Assert.True(registered);
                Assert.True(shown.IntegrationEnabled);
                // The hub keys each site by the TorvibexKey the settings now hold and stores the
                // system id that was sent, so this ties the stored key to the registration on the
                // hub.
                Assert.Equal(new SettingsService().GetSystemId(), hub.Sites[shown.TorvibexKey]);

                // Disabling reverses both sides: the settings flag and the ViewBag registration
                // flag go false, and the hub's Sites becomes empty.
                Assert.True((bool)Field(Controller<TorvibexIntegrationController>().DisableIntegration(), "success"));
                Assert.False(TorvibexSettingsShown(out registered).IntegrationEnabled);
                Assert.False(registered);
                Assert.Empty(hub.Sites);
            }
        }

        [Fact]
        public void RemotePrintSettingIsSavedAndReadBack()
        {
            // Inline edit of RemotePrintServiceEnabled with the string "true"; the Setting screen
            // then shows it as the boolean true.
            Assert.True((bool)Field(Controller<RemotePrintController>().UpdateInlineRemotePrintService(0, "RemotePrintServiceEnabled", "true"), "success"));

            Assert.True(((RemotePrintSettingViewModel)((ViewResult)Controller<RemotePrintController>().Setting()).Model).RemotePrintServiceEnabled);
        }
    

        /// <summary>The Google cloud stand-in for the client GoogleCredentials names, with a consent code for an account.</summary>
        private static GoogleCloudStandIn.GoogleCloud GoogleCloud()
        {
            // The configured OAuth URL has its o/oauth2/ segment removed to give the base address
            // the cloud object listens on; the consent code added next is the only one it accepts.
            var cloud = new GoogleCloudStandIn.GoogleCloud(ConfigurationManager.AppSettings["GoogleOAuthUrl"].Replace("o/oauth2/", ""), "[GOOGLE_CLIENT_ID]", "[GOOGLE_CLIENT_SECRET]");
            cloud.AddAuthorizationCode("4/consent", "print@example.com");
            return cloud;
        }

        private ActionResult GoogleEnabled(string code)
        {
            // Row id 1 holds the Google settings; the client id and secret are stored before the
            // enable call, and .Result blocks on the async action on the test thread.
            Controller<SecureSettingsController>().UpdateInlineGoogle(1, "ClientId", "braretra");
            Controller<SecureSettingsController>().UpdateInlineGoogle(1, "ClientSecret", "s3");
            return Controller<SecureSettingsController>().GoogleEnableAsync(new GoogleEnableViewModel { Password = code }).Result;
        }

        [Fact]
        public void GoogleCloudPrintIsEnabledTestedAndDisabledOnTheSecureSettings()
        {
            using (GoogleCloud())
            {
                // 4/unknown was never added to the cloud, so enabling fails and the connection
                // test then reports sd_passed as the string "false".
                Assert.False((bool)Field(GoogleEnabled("4/unknown"), "success"));
                Assert.Equal("false", Field(Controller<SecureSettingsController>().GoogleTestAsync().Result, "sd_passed"));

                // This controller opens the edit page before the integration is enabled; its later
                // inline edit checks that a page opened earlier does not turn the integration off.
                var settingsPage = Controller<SecureSettingsController>();
                settingsPage.Edit();
                Assert.True((bool)Field(GoogleEnabled("4/consent"), "success"));
                Assert.Equal("print@example.com", _kernel.Get<ISettingsService>().GetGoogleSettings().AuthUserEmail);
                // a field edited on the page opened before keeps the integration enabled
                Assert.True((bool)Field(settingsPage.UpdateInlineGoogle(1, "XMPPJabberId", "jid1"), "success"));
                Assert.Equal("true", Field(Controller<SecureSettingsController>().GoogleTestAsync().Result, "sd_passed"));

                Assert.False((bool)Field(Controller<SecureSettingsController>().GoogleDisableAsync().Result, "enabled"));
                // a disable posted without the page's token is refused
                Assert.ThrowsAny<System.Web.HttpException>(() => PostWithoutToken<SecureSettingsController>("GoogleDisableAsync"));
                Assert.Equal("false", Field(Controller<SecureSettingsController>().GoogleTestAsync().Result, "sd_passed"));

                // The enable page (its form posts the code as Password) with the check of the stored settings.
                var page = (ViewResult)Controller<SecureSettingsController>().GoogleEnableAsync().Result;
                // The precompiled view engine over the web assembly must find GoogleEnable.cshtml,
                // the view the returned ViewName refers to.
                Assert.True(new RazorGenerator.Mvc.PrecompiledMvcEngine(typeof(SecureSettingsController).Assembly).Exists("~/Views/SecureSettings/GoogleEnable.cshtml"));
                Assert.Equal("GoogleEnable", page.ViewName);
                Assert.Contains("print@example.com", (string)page.TempData["Message"]);
            }
        }

        [Fact]
        public void QueueScreenRegistersAQueueWithGoogleCloudPrint()
        {
            using (var cloud = GoogleCloud())
            {
                GoogleEnabled("4/consent");
                // The queue below points at QueueServerId 4, so the server row is inserted first.
                _database.Execute("INSERT INTO QueueServer (QueueServerId, Host, ServicesUrl) VALUES (4, 'localhost', NULL);");
                var queue = new BrareTra.RALNOTEC.DataLayer.Queue { PrintSpoolName = "Floor 3", QueueGroupId = QueueGroup("Staff"), PcLogin = "floor3", QueueServerId = 4 };
                _kernel.Get<IQueueService>().CreateQueue(queue);

                // The first registration adds one printer under the spool name; the second is
                // refused and leaves the cloud with that single printer.
                Assert.True((bool)Field(Controller<QueueController>().RegisterGoogleQueueAsync(queue.QueueId).Result, "success"));
                var registered = _kernel.Get<IQueueService>().GetQueueAsMobile(queue.QueueId);
                Assert.Equal("Floor 3", cloud.Printers[registered.GoogleCloudPrinterId]);
                Assert.True(registered.SupportsGoogleCloudPrint);
                Assert.False((bool)Field(Controller<QueueController>().RegisterGoogleQueueAsync(queue.QueueId).Result, "success"));
                Assert.Single(cloud.Printers);
                var list = (BrareTra.RALNOTEC.Web.ViewModels.Queue.PublicQueueListViewModel)((PartialViewResult)Controller<QueueController>().PublicGoogleQueueList(new BrareTra.RALNOTEC.Models.PagingInfo())).Model;
                Assert.Equal("Floor 3", ((BrareTra.RALNOTEC.Models.MobileQueue)list.Items.Single()).PrinterSpoolName);
                Assert.True((bool)Field(Controller<QueueController>().UpdateGoogleQueueAsync(queue.QueueId).Result, "success"));

                // Deregistering removes the printer from the cloud and clears the stored
                // GoogleCloudPrinterId.
                Assert.True((bool)Field(Controller<QueueController>().DeregisterGoogleQueueAsync(queue.QueueId).Result, "success"));
                Assert.Empty(cloud.Printers);
                Assert.Null(_kernel.Get<IQueueService>().GetQueueAsMobile(queue.QueueId).GoogleCloudPrinterId);
            }
        }
    }
}
