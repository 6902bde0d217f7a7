/*
 * Tests each embedded device controller end to end against in-process device and server objects
 * started on the addresses the configuration gives the application, so the controllers' outgoing
 * calls land on objects the test can inspect. A typical test opens those objects in a using block,
 * seeds them with devices, passwords or pins, posts the create or register form, and checks both
 * what the device or server recorded and what EmbeddedDevices() lists. Failures are mostly read
 * from the JSON result's success, AllowOverride or Message fields; one duplicate create throws
 * instead. Several tests add a device of another type through RegisterCopier to show that the
 * maker-specific actions refuse it.
 */
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.Controllers;
using Ninject;
using Xunit;
using KyoceraCreateViewModel = BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKyocera.CreateViewModel;
using KyoceraConfigureViewModel = BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKyocera.ConfigureViewModel;
using KonicaCreateViewModel = BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKM.CreateViewModel;
using XeroxCreateViewModel = BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceXerox.CreateViewModel;
using BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceLexmark;
using LexmarkCreateViewModel = BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceLexmark.CreateViewModel;
using LexmarkRegisterViewModel = BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceLexmark.RegisterViewModel;
using RicohCreateViewModel = BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceRicoh.CreateViewModel;
using RicohRegisterViewModel = BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceRicoh.RegisterViewModel;

namespace BrareTra.Tests
{
    /// <summary>
    /// The embedded maker device screens: each maker's device registered against its device stand-in.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        /// <summary>
        /// The device object is started on this address and the create form posts the same address,
        /// so both must come from the same setting.
        /// </summary>
        private static string KyoceraMfpAddress { get { return ConfigurationManager.AppSettings["KyoceraMfpAddress"]; } }

        private Task<ActionResult> RegisterKyocera(string name, string serialNumber, string address)
        {
            // Every registration here posts the same ClientServicesUrl, which the tests then
            // expect the device to hold.
            return Controller<EmbeddedDeviceKyoceraController>().CreateAsync(new KyoceraCreateViewModel { Name = name, SerialNumber = serialNumber, MFPIPOrHost = address, ClientServicesUrl = "http://printserver/ClientServices" });
        }

        private static string LexmarkMfpAddress { get { return ConfigurationManager.AppSettings["LexmarkMfpAddress"]; } }

        [Fact]
        public async Task LexmarkDeviceIsAddedFromTheDeviceAndRegisteredWithTheCloudByItsPin()
        {
            // The device object accepts admin1 as the MFP password and reports LX-7001 as its
            // serial number; the cloud knows that serial with pin 4711.
            using (var mfp = new LexmarkMfpStandIn.LexmarkMfp("http://" + LexmarkMfpAddress + "/", "LX-7001", "admin1"))
            using (var cloud = new LexmarkCloudStandIn.LexmarkCloud(ConfigurationManager.AppSettings["LexmarkCloudUrl"]))
            {
                cloud.AddDevice("LX-7001", "4711");
                var create = new LexmarkCreateViewModel { Communication = EmbeddedDeviceLexmarkCommunication.Automatic, AutomaticCommunication = new AutomaticCommunicationViewModel { Name = "Lobby Lexmark", MfpIpOrHost = LexmarkMfpAddress, MfpUserId = "admin", MfpPassword = "wrong", ClientServicesUrl = "http://printserver/ClientServices" } };
                // The password wrong is refused by the device, so nothing is stored; with admin1
                // the device records a registration keyed by the ClientServicesUrl, and the device
                // is listed under the serial number it reported.
                Assert.False((bool)Field(await Controller<EmbeddedDeviceLexmarkController>().CreateAsync(create), "success"));
                create.AutomaticCommunication.MfpPassword = "admin1";
                Assert.True((bool)Field(await Controller<EmbeddedDeviceLexmarkController>().CreateAsync(create), "success"));

                Assert.Equal("http://printserver/ClientServices", mfp.Registrations.Keys.Single());
                var listed = EmbeddedDevices().Single();
                Assert.Equal(("Lobby Lexmark", PACopierType.LexmarkEmbedded, "LX-7001"), (listed.Name, listed.Type, listed.SerialNumber));
                // Posting the same form a third time fails, because the device is already stored.
                Assert.False((bool)Field(await Controller<EmbeddedDeviceLexmarkController>().CreateAsync(create), "success"));

                Assert.Equal("Lobby Lexmark", ((LexmarkRegisterViewModel)((ViewResult)Controller<EmbeddedDeviceLexmarkController>().Register(listed.DeviceId)).Model).Name);
                var register = new LexmarkRegisterViewModel { Id = listed.DeviceId, Name = "Lobby Lexmark", ClientServicesUrl = "http://printserver/ClientServices", DeviceRegPin = "0000", ClientName = "Acme" };
                // Pin 0000 is not one the cloud holds, so registration fails; 4711 succeeds and
                // the cloud records ClientName under that pin.
                Assert.False((bool)Field(await Controller<EmbeddedDeviceLexmarkController>().RegisterAsync(register), "success"));
                register.DeviceRegPin = "4711";
                Assert.True((bool)Field(await Controller<EmbeddedDeviceLexmarkController>().RegisterAsync(register), "success"));
                Assert.Equal("Acme", cloud.Registrations["4711"]);

                Assert.True((bool)Field(await Controller<EmbeddedDeviceLexmarkController>().UnregisterAsync(register), "success"));
                Assert.Empty(cloud.Registrations);
                // After the first unregister empties the cloud's registrations, a second one has
                // nothing to remove and fails.
                Assert.False((bool)Field(await Controller<EmbeddedDeviceLexmarkController>().UnregisterAsync(register), "success"));
            }
        }

        [Fact]
        public async Task RicohDeviceIsRegisteredWithItsSmartSdkPackagesLoadedAndRemoved()
        {
            string address = ConfigurationManager.AppSettings["RicohMfpAddress"];
            using (var mfp = new RicohMfpStandIn.RicohMfp("http://" + address + "/", "MP C3004", "RC-3004", int.Parse(ConfigurationManager.AppSettings["RicohTelnetPort"])) { ReportServiceUrl = "http://printserver/ClientServices" })
            {
                // Both assignments point static factories at services from this test's kernel;
                // being static, they stay set after the test ends.
                BrareTra.RALNOTEC.DataLayer.DataLayerFactory.UserService = () => _kernel.Get<BrareTra.RALNOTEC.DataLayer.IUserService>();
                BrareTra.RALNOTEC.Web.MvcApplication.DataLayer = new BrareTra.Web.Infrastructure.DataLayer.EmbeddedDataLayer(() => _kernel.Get<BrareTra.RALNOTEC.DataLayer.IEmbeddedService>());
                // The UserId is a fresh GUID, and Type is the copier type the listing check below
                // expects.
                var create = new RicohCreateViewModel { Type = PACopierType.RicohEmbedded, Name = "Lobby Ricoh", MFPIPOrHost = address, MFPAdminLoginName = "admin", ClientServicesUrl = "http://printserver/ClientServices", InactivityTimeout = 60, UseAutomaticRegistration = true, UserId = System.Guid.NewGuid().ToString() };
                var screen = Controller<EmbeddedDeviceRicohController>();
                screen.Url = new UrlHelper(screen.ControllerContext.RequestContext, new System.Web.Routing.RouteCollection());
                Assert.True((bool)Field(await screen.CreateAsync(create), "success"));
                var listed = EmbeddedDevices().Single();
                Assert.Equal(("Lobby Ricoh", PACopierType.RicohEmbedded, "RC-3004"), (listed.Name, listed.Type, listed.SerialNumber));
                var configuration = (BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceRicoh.ChoicesViewModel)((System.Web.Mvc.PartialViewResult)Controller<EmbeddedDeviceRicohController>().CustomConfiguration(listed.DeviceId)).Model;
                Assert.Equal((address, "http://printserver/ClientServices"), (configuration.MFPHostOrIP, configuration.ClientServicesUrl));
                // Posting the same create form again on the same controller throws
                // InvalidOperationException rather than returning a failure result.
                await Assert.ThrowsAsync<System.InvalidOperationException>(() => screen.CreateAsync(create));

                // The register page is filled from the stored device: its id, address and
                // ClientServicesUrl.
                var register = (RicohRegisterViewModel)((ViewResult)screen.Register(listed.DeviceId)).Model;
                Assert.Equal((listed.DeviceId, address, "http://printserver/ClientServices"), (register.DeviceId, register.MFPIPOrHost, register.ClientServicesUrl));
                register.MFPAdminLoginName = "admin";
                register.SmartNavigation = false;
                // Registration loads the two packages and turns on reporting on the device; the
                // keys are sorted so that the comparison does not depend on the dictionary's
                // order.
                Assert.True((bool)Field(await screen.RegisterAsync(register), "success"));
                Assert.Equal(new[] { "braretra-hd_1.0", "braretra-sc_1.0" }, mfp.Packages.Keys.OrderBy(p => p));
                Assert.True(mfp.ReportEnabled);

                var unregister = new RicohRegisterViewModel { DeviceId = listed.DeviceId, MFPIPOrHost = address, MFPAdminLoginName = "admin", Unregistering = true };
                Assert.True((bool)Field(await Controller<EmbeddedDeviceRicohController>().UnregisterAsync(unregister), "success"));
                // Unregistering removes every package, turns reporting off and removes the
                // certificates on the device.
                Assert.Equal((0, false, true), (mfp.Packages.Count, mfp.ReportEnabled, mfp.CertificatesRemoved));
                // with smart navigation the reply tells the outcome too: a device that does not answer is refused
                unregister.SmartNavigation = true;
                unregister.MFPIPOrHost = "127.0.0.1:1";
                Assert.False((bool)Field(await screen.UnregisterAsync(unregister), "success"));
                // a package folder without the package cabinets: the removal is refused, not run
                var noPackages = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString("N"));
                // The folder name is a fresh GUID under the temp path and nothing creates it, so
                // Unregister is given a package folder that does not exist and reports Success
                // false.
                Assert.False((await _kernel.Get<BrareTra.RALNOTEC.EmbeddedCommunication.IRicohService>().Unregister(new BrareTra.RALNOTEC.EmbeddedCommunication.Models.RicohRegInfo { MachineAddress = address, AdminUsername = "admin" }, null, noPackages)).Success);
            }
        }

        [Fact]
        public async Task KyoceraDeviceIsPointedAtTheClientServicesAndRegistered()
        {
            using (var mfp = new KyoceraMfpStandIn.KyoceraMfp("http://" + KyoceraMfpAddress + "/"))
            {
                // The device object starts with no ClientServicesUrl; after the create it holds
                // the one the form posted.
                Assert.True((bool)Field(await RegisterKyocera("Lobby Kyocera", "K100", KyoceraMfpAddress), "success"));

                Assert.Equal("http://printserver/ClientServices", mfp.ClientServicesUrl);
                var listed = EmbeddedDevices().Single();
                Assert.Equal(("Lobby Kyocera", PACopierType.KyoceraEmbedded, "K100"), (listed.Name, listed.Type, listed.SerialNumber));
            }
        }

        [Fact]
        public async Task KyoceraDeviceIsPointedAtAnotherClientServicesUrl()
        {
            using (var mfp = new KyoceraMfpStandIn.KyoceraMfp("http://" + KyoceraMfpAddress + "/"))
            {
                await RegisterKyocera("Lobby Kyocera", "K100", KyoceraMfpAddress);
                int id = EmbeddedDevices().Single().DeviceId;
                var configure = new KyoceraConfigureViewModel { DeviceId = id, MFPIPOrHost = KyoceraMfpAddress, ClientServicesUrl = "http://printserver2/ClientServices" };

                // Configuring changes the URL on the device, while the Configure screen reads the
                // stored address back.
                Assert.True((bool)Field(await Controller<EmbeddedDeviceKyoceraController>().ConfigureAsync(configure), "success"));

                Assert.Equal("http://printserver2/ClientServices", mfp.ClientServicesUrl);
                Assert.Equal(KyoceraMfpAddress, ((KyoceraConfigureViewModel)((PartialViewResult)Controller<EmbeddedDeviceKyoceraController>().Configure(id)).Model).MFPIPOrHost);
                // another maker's copier is no Kyocera device
                configure.DeviceId = (int)Field(RegisterCopier(PACopierType.XeroxEmbedded, "Floor 2 MFP", "X123"), "EditId");
                Assert.False((bool)Field(await Controller<EmbeddedDeviceKyoceraController>().ConfigureAsync(configure), "success"));
            }
        }

        [Fact]
        public async Task KyoceraDeviceLoggingIsChangedOnTheDevice()
        {
            using (var mfp = new KyoceraMfpStandIn.KyoceraMfp("http://" + KyoceraMfpAddress + "/"))
            {
                await RegisterKyocera("Lobby Kyocera", "K100", KyoceraMfpAddress);
                var logging = new BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKyocera.ChangeLoggingViewModel { DeviceId = EmbeddedDevices().Single().DeviceId, LogLevel = BrareTra.RALNOTEC.Embedded.KyoceraLogLevel.Full, LogHostOrIP = "127.0.0.1", LogPort = 514 };

                Assert.True((bool)Field(await Controller<EmbeddedDeviceKyoceraController>().ChangeLogging(logging), "success"));

                Assert.Equal("Full 127.0.0.1:514", mfp.Logging);
                // The same logging form aimed at a device of another type is refused.
                logging.DeviceId = (int)Field(RegisterCopier(PACopierType.XeroxEmbedded, "Floor 2 MFP", "X123"), "EditId");
                Assert.False((bool)Field(await Controller<EmbeddedDeviceKyoceraController>().ChangeLogging(logging), "success"));
            }
        }

        [Fact]
        public async Task KyoceraRegistrationRefusesATakenSerialNumberBeforeTheDeviceAndStoresNothingTheDeviceRefused()
        {
            using (var mfp = new KyoceraMfpStandIn.KyoceraMfp("http://" + KyoceraMfpAddress + "/"))
            {
                // K100 is taken by a copier stored directly, without going through the device.
                RegisterCopier(PACopierType.KyoceraEmbedded, "Lobby Kyocera", "K100");

                // k100 differs only in case and is still refused, and the device's
                // ClientServicesUrl stays null, so it was not pointed anywhere.
                Assert.False((bool)Field(await RegisterKyocera("Floor 2 Kyocera", "k100", KyoceraMfpAddress), "success"));
                Assert.Null(mfp.ClientServicesUrl);
            }
            // no device answers there now
            Assert.False((bool)Field(await RegisterKyocera("Floor 2 Kyocera", "K200", KyoceraMfpAddress), "success"));

            // Neither refused registration stored a device; only the copier added first is listed.
            Assert.Equal(new[] { "Lobby Kyocera" }, EmbeddedDevices().Select(d => d.Name));
        }

        private static string IumServerAddress { get { return ConfigurationManager.AppSettings["IumServerAddress"]; } }

        /// <summary>
        /// Posts the create form with the server's address; DefaultLogin carries the defaultLogin
        /// choice, and the returned value is the reply's success field.
        /// </summary>
        private async Task<bool> RegisterKonica(string contractId, string device, bool defaultLogin = true)
        {
            var registered = await Controller<EmbeddedDeviceKMController>().CreateAsync(new KonicaCreateViewModel { ContractID = contractId, CopierType = "Release,KonicaEmbedded", CopierIpAddress = device, KonicaServerIPOrHost = IumServerAddress, DefaultLogin = defaultLogin });
            return (bool)Field(registered, "success");
        }

        [Fact]
        public async Task KonicaDeviceIsStoredAndGetsTheDefaultLoginThroughItsServerUnderTheSerialNumberItHands()
        {
            using (var server = new IumServerStandIn.IumServer("http://" + IumServerAddress + "/"))
            {
                // Each device is given an address, the serial number it reports and its
                // administrator password.
                server.AddDevice("km-lobby", "KM-555", "admin1");
                server.AddDevice("km-floor2", "KM-777", "other");

                Assert.True(await RegisterKonica("Lobby KM", "km-lobby"));
                // the default administrator password (App.config) is not this device's: stored, no login set
                Assert.False(await RegisterKonica("Floor 2 KM", "km-floor2"));

                // Only km-lobby was registered on the server; the listing shows Floor 2 KM stored
                // without a serial number and Lobby KM under KM-555.
                Assert.Equal(new[] { "km-lobby" }, server.Registered.Keys);
                Assert.Equal(new[] { ("Floor 2 KM", (string)null), ("Lobby KM", "KM-555") }, EmbeddedDevices().Select(d => (d.Name, d.SerialNumber)));
            }
        }

        [Fact]
        public async Task KonicaDeviceIsRegisteredFromItsPageWithTheLoginGivenAndUnregistered()
        {
            using (var server = new IumServerStandIn.IumServer("http://" + IumServerAddress + "/"))
            {
                server.AddDevice("km-lobby", "KM-555", "admin1");
                // With no default login the device is stored, but nothing is registered on the
                // server.
                Assert.True(await RegisterKonica("Lobby KM", "km-lobby", defaultLogin: false));
                Assert.Empty(server.Registered);
                var page = new BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKM.RegisterViewModel { EmbeddedDeviceID = EmbeddedDevices().Single().DeviceId, UserName = "scan", Password = "s3cret", AdminPassword = "wrong", KonicaServerIPOrHost = IumServerAddress };

                // The register page with a wrong administrator password fails; with admin1 the
                // server registers the device and the stored serial becomes KM-555.
                Assert.False((bool)Field(await Controller<EmbeddedDeviceKMController>().RegisterAsync(page), "success"));
                page.AdminPassword = "admin1";
                Assert.True((bool)Field(await Controller<EmbeddedDeviceKMController>().RegisterAsync(page), "success"));
                Assert.Contains("km-lobby", server.Registered.Keys);
                Assert.Equal("KM-555", EmbeddedDevices().Single().SerialNumber);

                Assert.True((bool)Field(await Controller<EmbeddedDeviceKMController>().UnRegisterAsync(page), "success"));
                Assert.Empty(server.Registered);
                // no longer registered there, a second unregister is refused
                Assert.False((bool)Field(await Controller<EmbeddedDeviceKMController>().UnRegisterAsync(page), "success"));
                Assert.Equal(new[] { "Lobby KM" }, EmbeddedDevices().Select(d => d.Name));
            }
        }

        [Fact]
        public async Task KonicaDeviceConfigurationShowsTheServerItWasRegisteredThroughAndWhetherItIsInstalledThere()
        {
            using (var server = new IumServerStandIn.IumServer("http://" + IumServerAddress + "/"))
            {
                server.AddDevice("km-lobby", "KM-555", "admin1");
                await RegisterKonica("Lobby KM", "km-lobby");
                int id = EmbeddedDevices().Single().DeviceId;

                // The custom configuration comes back as JSON whose data field holds the view
                // model; Installed and AppNumber match the server's current registration.
                var shown = (BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKM.EditCustomViewModel)Field(Controller<EmbeddedDeviceKMController>().CustomConfiguration(id), "data");
                Assert.Equal((id, "km-lobby", IumServerAddress, true, server.Registered["km-lobby"]), (shown.DeviceId, shown.MFPHostOrIP, shown.IUMKonicaServer, shown.Installed, shown.AppNumber));

                // Clearing the server's registrations without touching the database makes the same
                // screen report Installed false, so that value is read from the server on each
                // call.
                server.Registered.Clear();
                shown = (BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKM.EditCustomViewModel)Field(Controller<EmbeddedDeviceKMController>().CustomConfiguration(id), "data");
                Assert.False(shown.Installed);
            }
        }

        /// <summary>The Xerox screen (the page's URLs on no routes), in a request that talks to the device itself or not.</summary>
        private EmbeddedDeviceXeroxController XeroxScreen(bool toDevice = true)
        {
            var screen = Controller<EmbeddedDeviceXeroxController>();
            if (toDevice)
                screen.Request.Headers[BrareTra.Web.Infrastructure.DataTranslationMiddlewareConstant.MIDDLEWARE_XHEADER_NAME] = "None";
            screen.Url = new UrlHelper(new System.Web.Routing.RequestContext(screen.HttpContext, new System.Web.Routing.RouteData()), new System.Web.Routing.RouteCollection());
            return screen;
        }

        /// <summary>
        /// Adds the device as the create form does: registered on the device (its token answered), then
        /// stored; the answer that ended it, and the token the device registered.
        /// </summary>
        private async Task<(ActionResult, string)> AddXerox(string adminPassword)
        {
            // The device address is the server's own address, which is the key the server object
            // registered the device under.
            var page = new XeroxCreateViewModel { IPAddress = IumServerAddress, AdministratorId = "admin", AdministratorPassword = adminPassword, DeviceModelName = "Lobby Xerox", DeviceSerialNumber = "XRX-42" };
            var registered = await XeroxScreen().CreateAsync(page);
            // A Message field means the device refused, so the second, storing post is skipped and
            // no token is returned.
            if (HasField(registered, "Message"))
                return (registered, null);
            // The second post, without the header, stores the device; the token comes from the
            // first reply's OAuthToken.
            return (await XeroxScreen(toDevice: false).CreateAsync(page), (string)Field(registered, "OAuthToken"));
        }

        private static bool HasField(ActionResult json, string name)
        {
            // Reads the JSON result's Data by reflection, since the replies differ in which
            // properties they carry.
            return ((JsonResult)json).Data.GetType().GetProperty(name) != null;
        }

        [Fact]
        public async Task XeroxDeviceIsAddedAndRegisteredOnItselfButNotWithAWrongPassword()
        {
            using (var server = new IumServerStandIn.IumServer("http://" + IumServerAddress + "/"))
            {
                server.AddDevice(IumServerAddress, "XRX-42", "admin1");

                // A wrong password ends the first post with AllowOverride false; neither the
                // server nor the device list gains an entry.
                Assert.False((bool)Field((await AddXerox("wrong")).Item1, "AllowOverride"));
                Assert.Empty(server.Registered);
                Assert.Empty(EmbeddedDevices());

                // With admin1 the storing post replies with RedirectUrl.
                Assert.True(HasField((await AddXerox("admin1")).Item1, "RedirectUrl"));
                Assert.Contains(IumServerAddress, server.Registered.Keys);
                var listed = EmbeddedDevices().Single();
                Assert.Equal(("Lobby Xerox", PACopierType.XeroxEmbedded, "XRX-42"), (listed.Name, listed.Type, listed.SerialNumber));
            }
        }

        [Fact]
        public async Task XeroxDeviceConfigurationShowsTheAttributesTheDeviceReports()
        {
            using (var server = new IumServerStandIn.IumServer("http://" + IumServerAddress + "/"))
            {
                server.AddDevice(IumServerAddress, "XRX-42", "admin1");
                // Settings put on the server before the device is added are what the configuration
                // screen reports: EnableServerLogin true and a timeout of 90, while
                // EnableLocalAudit and OrganizationTreeUnitID come back as false and 1 without
                // being set here.
                server.SetSetting(IumServerAddress, "EnableServerLogin", "true");
                server.SetSetting(IumServerAddress, "EnableTimeoutSeconds", "90");
                await AddXerox("admin1");

                var shown = (PartialViewResult)Controller<EmbeddedDeviceXeroxController>().CustomConfiguration(EmbeddedDevices().Single().DeviceId);

                var settings = (BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceCommon.PrinterVendorXeroxSettings.EditViewModel)shown.Model;
                Assert.Equal(("_eCopierSettingsXeroxVendor", true, 90, false, 1), (shown.ViewName, settings.EnableServerLogin, settings.EnableTimeoutSeconds, settings.EnableLocalAudit, settings.OrganizationTreeUnitID));
            }
        }

        [Fact]
        public async Task XeroxDeviceIsUnregisteredWithItsTokenAndRemoved()
        {
            using (var server = new IumServerStandIn.IumServer("http://" + IumServerAddress + "/"))
            {
                server.AddDevice(IumServerAddress, "XRX-42", "admin1");
                var token = (await AddXerox("admin1")).Item2;
                var unregister = new BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceXerox.RegisterViewModel { Id = EmbeddedDevices().Single().DeviceId, IPAddress = IumServerAddress, AdministratorId = "admin", AdministratorPassword = "admin1", AccessToken = "not-the-token" };

                // A token the device did not issue is answered with AllowOverride true and the
                // device stays stored; the token from AddXerox removes it from both the server and
                // the list.
                Assert.True((bool)Field(await XeroxScreen().UnRegisterAsync(unregister), "AllowOverride"));
                Assert.Single(EmbeddedDevices());
                unregister.AccessToken = token;
                Assert.True(HasField(await XeroxScreen().UnRegisterAsync(unregister), "RedirectUrl"));

                Assert.Empty(server.Registered);
                Assert.Empty(EmbeddedDevices());
            }
        }

        [Fact]
        public async Task XeroxDeviceIsRegisteredAgainFromItsPage()
        {
            using (var server = new IumServerStandIn.IumServer("http://" + IumServerAddress + "/"))
            {
                server.AddDevice(IumServerAddress, "XRX-42", "admin1");
                await AddXerox("admin1");
                // The server forgets the device while the database keeps it, so the page's
                // register call has to register it again.
                server.Registered.Clear();
                var register = new BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceXerox.RegisterViewModel { Id = EmbeddedDevices().Single().DeviceId, IPAddress = IumServerAddress, AdministratorId = "admin", AdministratorPassword = "wrong", AccessToken = "token-2" };

                // A wrong password fails with AllowOverride false and registers nothing; with
                // admin1 the reply carries RedirectUrl and the server holds the device again.
                Assert.False((bool)Field(await XeroxScreen().RegisterAsync(register), "AllowOverride"));
                Assert.Empty(server.Registered);
                register.AdministratorPassword = "admin1";
                Assert.True(HasField(await XeroxScreen().RegisterAsync(register), "RedirectUrl"));

                Assert.Contains(IumServerAddress, server.Registered.Keys);
            }
        }
    }
}
