using System.Configuration;
using System.Linq;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.IDMIntegration;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using IDMCloudStandIn;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The IDM integration's registration, device upload and unregistration through
    /// IDMIntegrationService, against the IDM cloud stand-in at the IDMServerUrl setting, with the
    /// integration task (LocalDeviceUpload, enabled) stored as the program stores tasks.
    /// </summary>
    [Collection("Database")]
    public class IDMIntegrationTests : System.IDisposable
    {
        private readonly SchemaDatabase _database = new SchemaDatabase();
        private readonly IDMCloud _cloud = new IDMCloud(ConfigurationManager.AppSettings["IDMServerUrl"]);
        private readonly LocalDeviceUpload _task = new LocalDeviceUpload { IntegrationEnabled = true };

        public IDMIntegrationTests()
        {
            _cloud.AddAccount("dealer", "secret");
            new PATaskService().CreateTemporaryTask(_task);
        }

        public void Dispose()
        {
            _cloud.Dispose();
            _database.Dispose();
        }

        private string StoredToken()
        {
            return ((LocalDeviceUpload)new PATaskService().GetTask(_task.TaskId)).IntegrationToken;
        }

        [Fact]
        public void RegisterKeepsTheTokenTheIDMHandsOut()
        {
            var result = new IDMIntegrationService().RegisterAsync("dealer", "secret", "SITE-KEY", "Floor 2").Result;

            Assert.True(result.Success);
            Assert.Equal(_cloud.Tokens.Single(), StoredToken());
        }

        [Fact]
        public void UploadSendsTheServersPrintersToTheRegisteredSite()
        {
            new PrinterService().Create(new Printer { Name = "Floor2", Host = "srv1", Port = "USB001", ManufacturerModel = "HP M402", ImpressionCountBW = 120, ImpressionCountColor = 7 });
            var service = new IDMIntegrationService();
            Assert.True(service.RegisterAsync("dealer", "secret", "SITE-KEY", "Floor 2").Result.Success);

            var result = service.UploadLocalDevicesAsync().Result;

            Assert.True(result.Success);
            Assert.Equal(1, result.TotalUploaded);
            var device = _cloud.Uploads[StoredToken()].Single();
            Assert.Equal("Floor2", (string)device["PrinterKey"]);
            Assert.Equal("HP M402", (string)device["ManufacturerModel"]);
            Assert.Equal(120, (int)device["ImpressionCountBW"]);
        }

        [Fact]
        public void UnRegisterDropsTheTokenSoNothingIsUploaded()
        {
            new PrinterService().Create(new Printer { Name = "Floor2", Host = "srv1", Port = "USB001" });
            var service = new IDMIntegrationService();
            Assert.True(service.RegisterAsync("dealer", "secret", "SITE-KEY", "Floor 2").Result.Success);

            Assert.True(service.UnRegister().Success);

            Assert.Null(StoredToken());
            var upload = service.UploadLocalDevicesAsync().Result;
            Assert.False(upload.Success);
            Assert.Empty(_cloud.Uploads);
        }
    }
}
