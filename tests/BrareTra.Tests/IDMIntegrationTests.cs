/*
 * Tests the IDM integration end to end. Each test gets its own schema database, an IDMCloud at the
 * IDMServerUrl setting with one account, and a LocalDeviceUpload task with the integration turned
 * on, stored through PATaskService. Registering through IDMIntegrationService stores a token on
 * that task, and StoredToken reads it back. The upload test runs the task under PATaskRunner and
 * finds the device in IDMCloud.Uploads under that token; the unregister test checks that the token
 * is gone and that nothing reaches IDMCloud.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.IDMIntegration;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.TaskRunner;
using BrareTra.RALNOTEC.Tasks;
using IDMCloudStandIn;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The IDM integration's registration and unregistration through IDMIntegrationService and its
    /// device upload as the task runner runs the integration task, against the IDM cloud stand-in at the IDMServerUrl setting, with the
    /// integration task (LocalDeviceUpload, enabled) stored as the program stores tasks.
    /// </summary>
    [Collection("Database")]
    public class IDMIntegrationTests : IDisposable
    {
        private readonly SchemaDatabase _database = new SchemaDatabase();
        private readonly IDMCloud _cloud = new IDMCloud(ConfigurationManager.AppSettings["IDMServerUrl"]);
        private readonly LocalDeviceUpload _task = new LocalDeviceUpload { IntegrationEnabled = true };

        public IDMIntegrationTests()
        {
            // These are the credentials RegisterAsync passes in both tests.
            _cloud.AddAccount("dealer", "secret");
            // Stored before any test runs, so _task.TaskId is set when registration and the
            // schedule refer to it.
            new PATaskService().CreateTemporaryTask(_task);
        }

        public void Dispose()
        {
            _cloud.Dispose();
            _database.Dispose();
        }

        private string StoredToken()
        {
            // Reads the token from a newly loaded copy of the task, so the result shows what was
            // stored and not the in-memory _task.
            return ((LocalDeviceUpload)new PATaskService().GetTask(_task.TaskId)).IntegrationToken;
        }

        [Fact]
        public void TheScheduledUploadSendsTheServersPrintersToTheRegisteredSite()
        {
            var folder = Path.Combine(Path.GetTempPath(), "braretra-task-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // Points the task's working and payload folders at the temporary folder, which the
                // finally block deletes.
                using (var uow = new UnitOfWorkFactory().CreateUnitOfWork())
                    new RepositoryFactory().Create<ISettingsRepository>(uow).CreateUpdateAll(new SystemSettings { TaskSettings = new TaskSettings { WorkingFolderPath = folder, PayloadDirectoryPath = folder, EventLogName = "events.log", ErrorLogName = "errors.log" } });
                new PrinterService().Create(new Printer { Name = "Floor2", Host = "srv1", Port = "USB001", ManufacturerModel = "HP M402", ImpressionCountBW = 120, ImpressionCountColor = 7 });
                Assert.True(new IDMIntegrationService().RegisterAsync("dealer", "secret", "SITE-KEY", "Floor 2").Result.Success);
                var tasks = new PATaskService();
                // A NextRun one minute in the past makes the schedule due as soon as the runner
                // starts.
                tasks.CreateSchedule(new PATaskSchedule { TaskId = _task.TaskId, Name = "Device upload", RepeatType = PADateTimeRepeatType.Hourly, NextRun = DateTime.Now.AddMinutes(-1) });

                var runner = new PATaskRunner();
                runner.Start();
                // Polls every 100 ms for up to ten seconds for a successful result; if time runs
                // out, the asserts below fail.
                var until = DateTime.Now.AddSeconds(10);
                while (!tasks.GetAllWithState(PATaskState.Successful).Any() && DateTime.Now < until)
                    Thread.Sleep(100);
                runner.Stop();

                Assert.Equal("Stored 1/1 devices.", tasks.GetAllWithState(PATaskState.Successful).Single().Message);
                // The upload is filed under the token that registration stored on the task.
                var device = _cloud.Uploads[StoredToken()].Single();
                Assert.Equal("Floor2", (string)device["PrinterKey"]);
                Assert.Equal("HP M402", (string)device["ManufacturerModel"]);
                Assert.Equal(120, (int)device["ImpressionCountBW"]);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void UnRegisterDropsTheTokenSoNothingIsUploaded()
        {
            new PrinterService().Create(new Printer { Name = "Floor2", Host = "srv1", Port = "USB001" });
            var service = new IDMIntegrationService();
            Assert.True(service.RegisterAsync("dealer", "secret", "SITE-KEY", "Floor 2").Result.Success);

            Assert.True(service.UnRegister().Success);

            Assert.Null(StoredToken());
            // With no token stored, the upload fails and IDMCloud receives nothing.
            var upload = service.UploadLocalDevicesAsync().Result;
            Assert.False(upload.Success);
            Assert.Empty(_cloud.Uploads);
        }
    }
}
