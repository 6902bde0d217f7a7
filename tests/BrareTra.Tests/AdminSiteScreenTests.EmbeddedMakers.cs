using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.Controllers;
using Xunit;
using KyoceraCreateViewModel = BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKyocera.CreateViewModel;

namespace BrareTra.Tests
{
    /// <summary>
    /// The embedded maker device screens (issue 8): each maker's device registered against its device stand-in.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        private static string KyoceraMfpAddress { get { return ConfigurationManager.AppSettings["KyoceraMfpAddress"]; } }

        private Task<System.Web.Mvc.ActionResult> RegisterKyocera(string name, string serialNumber, string address)
        {
            return Controller<EmbeddedDeviceKyoceraController>().CreateAsync(new KyoceraCreateViewModel { Name = name, SerialNumber = serialNumber, MFPIPOrHost = address, ClientServicesUrl = "http://printserver/ClientServices" });
        }

        [Fact]
        public async Task KyoceraDeviceIsPointedAtTheClientServicesAndRegistered()
        {
            using (var mfp = new KyoceraMfpStandIn.KyoceraMfp("http://" + KyoceraMfpAddress + "/"))
            {
                Assert.True((bool)Field(await RegisterKyocera("Lobby Kyocera", "K100", KyoceraMfpAddress), "success"));

                Assert.Equal("http://printserver/ClientServices", mfp.ClientServicesUrl);
                var listed = EmbeddedDevices().Single();
                Assert.Equal(("Lobby Kyocera", PACopierType.KyoceraEmbedded, "K100"), (listed.Name, listed.Type, listed.SerialNumber));
            }
        }

        [Fact]
        public async Task KyoceraRegistrationRefusesATakenSerialNumberBeforeTheDeviceAndStoresNothingTheDeviceRefused()
        {
            using (var mfp = new KyoceraMfpStandIn.KyoceraMfp("http://" + KyoceraMfpAddress + "/"))
            {
                RegisterCopier(PACopierType.KyoceraEmbedded, "Lobby Kyocera", "K100");

                Assert.False((bool)Field(await RegisterKyocera("Floor 2 Kyocera", "k100", KyoceraMfpAddress), "success"));
                Assert.Null(mfp.ClientServicesUrl);
            }
            // no device answers there now
            Assert.False((bool)Field(await RegisterKyocera("Floor 2 Kyocera", "K200", KyoceraMfpAddress), "success"));

            Assert.Equal(new[] { "Lobby Kyocera" }, EmbeddedDevices().Select(d => d.Name));
        }
    }
}
