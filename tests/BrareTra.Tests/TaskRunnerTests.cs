/*
 * Starts `PATaskRunner` on a database built from the schema and waits for stored results.
 * `RunUntil` starts a fresh runner, polls a condition every 100 ms and stops the runner whether or
 * not the condition held, so a timeout shows up as a failed assertion afterwards. Settings are
 * stored through the settings repository before each run. Tests that expect mail point the e-mail
 * server at a loopback `TcpListener` read by `NotificationTests.ReceiveOneMail`. Together the
 * tests cover a scheduled export with its notice, a report build with its delivery, failed runs,
 * allowance resets, cleanup of task history, report builds and web logs, and the cancelling of a
 * run left running.
 */
using System;
using System.IO;
using System.Threading;
using System.Linq;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.TaskRunner;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.UserImportExport;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The task runner's jobs, through PATaskRunner as the task runner service builds it, on a
    /// database made from the shipped schema.
    /// </summary>
    [Collection("Database")]
    public class TaskRunnerTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own database, which `Dispose` releases.
        /// </summary>
        private readonly SchemaDatabase _database = new SchemaDatabase();
        /// <summary>
        /// The log archiver test writes old and new log files here; `Dispose` removes the folder so
        /// the next test starts without it.
        /// </summary>
        private readonly string _webLogs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "braretra", "logs", "Web");

        public void Dispose()
        {
            _database.Dispose();
            if (Directory.Exists(_webLogs))
                Directory.Delete(_webLogs, true);
        }

        /// <summary>
        /// Only `TaskSettings` is set on the stored settings object; the unit of work is disposed
        /// when the using statement ends.
        /// </summary>
        private static void StoreTaskSettings(TaskSettings taskSettings)
        {
            using (var uow = new UnitOfWorkFactory().CreateUnitOfWork())
                new RepositoryFactory().Create<ISettingsRepository>(uow).CreateUpdateAll(new SystemSettings { TaskSettings = taskSettings });
        }

        /// <summary>
        /// Runs the runner until the job is seen done, at most ten seconds.
        /// </summary>
        private static void RunUntil(Func<bool> done)
        {
            // A new runner for each call means a second call in one test starts the runner again.
            var runner = new PATaskRunner();
            runner.Start();
            var until = DateTime.Now.AddSeconds(10);
            // The condition is checked before each sleep, so a job already done ends the wait at
            // once.
            while (!done() && DateTime.Now < until)
                Thread.Sleep(100);
            runner.Stop();
        }

        [Fact]
        public void QueueRunnerRunsADueStoredTaskRecordsItsRunAndMovesItsScheduleToItsNextTime()
        {
            var folder = Path.Combine(Path.GetTempPath(), "braretra-task-" + Guid.NewGuid().ToString("N"));
            var share = Path.Combine(folder, "share");
            Directory.CreateDirectory(share);
            // Port 0 lets the OS pick a free loopback port, which is read back from
            // `LocalEndpoint` for the e-mail settings.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            // The receive starts before any task is scheduled, so the listener is already reading
            // when the notice arrives.
            var receiving = NotificationTests.ReceiveOneMail(listener);
            try
            {
                // The working folder and the payload folder are both the temp folder, and mail
                // goes to the loopback listener's port.
                using (var uow = new UnitOfWorkFactory().CreateUnitOfWork())
                    new RepositoryFactory().Create<ISettingsRepository>(uow).CreateUpdateAll(new SystemSettings
                    {
                        TaskSettings = new TaskSettings { WorkingFolderPath = folder, PayloadDirectoryPath = folder, EventLogName = "events.log", ErrorLogName = "errors.log" },
                        EmailSettings = new EmailServerSettings { EmailServer = "127.0.0.1", EmailServerPort = (ushort)((System.Net.IPEndPoint)listener.LocalEndpoint).Port, EmailAddressSystem = "braretra@localhost" }
                    });
                // Jsmith's address is where the notice should go, because the exporter names
                // jsmith as its creator.
                new UserService().CreateUser(new User { UserName = "jsmith", NetworkName = "jsmith", PrimaryEmailAddress = "jsmith@localhost" });
                var tasks = new PATaskService();
                // made on a screen that keeps its creator by sign-in name, with the e-mail notice ticked
                var exporter = new ZalnoBexUserExporter { Name = "Users to payroll", Destination = new FileExportDestinationNetworkFolder { UNCPath = share }, SendEmailNotification = true, CreatorName = "jsmith" };
                Assert.True(tasks.CreateTemporaryTask(exporter).Success);
                // A `NextRun` one minute in the past makes the schedule due as soon as the runner
                // starts.
                var schedule = new PATaskSchedule { TaskId = exporter.TaskId, Name = "Nightly", RepeatType = PADateTimeRepeatType.Daily, RepeatHour = 2, NextRun = DateTime.Now.AddMinutes(-1) };
                tasks.CreateSchedule(schedule);

                RunUntil(() => tasks.GetAllWithState(PATaskState.Successful).Any());

                // `Single` also proves the task ran exactly once in this wait.
                var run = tasks.GetAllWithState(PATaskState.Successful).Single();
                Assert.Equal(exporter.TaskId, run.TaskId);
                Assert.NotNull(run.EndTimeStamp);
                Assert.Contains("jsmith", File.ReadAllText(Path.Combine(share, "BaseUserExport.txt")));
                // a daily 02:00 schedule runs next at the next 02:00
                var nextTwoOClock = DateTime.Today.AddHours(2) > DateTime.Now ? DateTime.Today.AddHours(2) : DateTime.Today.AddDays(1).AddHours(2);
                // The expected time is worked out from the present. At 14:00, today's 02:00 has
                // passed, so the next run is tomorrow at 02:00. At 01:30 it is today at 02:00.
                Assert.Equal(nextTwoOClock, tasks.GetSchedule(schedule.TaskScheduleId).NextRun);
                // its creator is told the run has finished
                Assert.True(receiving.Wait(5000));
                // The SMTP exchange names jsmith@localhost as a recipient.
                Assert.Contains("RCPT TO:<jsmith@localhost>", receiving.Result);
            }
            finally
            {
                // The listener stops and the folder is deleted even when an assertion fails.
                listener.Stop();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public async System.Threading.Tasks.Task AReportBuildRunByTheRunnerIsStoredWithItsFilesAndItsDeliveryMailsThem()
        {
            var folder = Path.Combine(Path.GetTempPath(), "braretra-task-" + Guid.NewGuid().ToString("N"));
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var receiving = NotificationTests.ReceiveOneMail(listener);
            Directory.CreateDirectory(folder);
            try
            {
                // Builds go to a "builds" folder under the working folder.
                using (var uow = new UnitOfWorkFactory().CreateUnitOfWork())
                    new RepositoryFactory().Create<ISettingsRepository>(uow).CreateUpdateAll(new SystemSettings
                    {
                        TaskSettings = new TaskSettings { WorkingFolderPath = folder, PayloadDirectoryPath = Path.Combine(folder, "builds"), EventLogName = "events.log", ErrorLogName = "errors.log" },
                        EmailSettings = new EmailServerSettings { EmailServer = "127.0.0.1", EmailServerPort = (ushort)((System.Net.IPEndPoint)listener.LocalEndpoint).Port, EmailAddressSystem = "braretra@localhost" }
                    });
                // The single job, ann's plan.pdf, is what the report should list.
                _database.Execute(@"
INSERT INTO User (UserId, UserName, DisplayName, DateModified) VALUES (1, 'ann', 'Ann', '2026-01-01');
INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, LogicalPages, PhysicalPages, TotalCost, DatePrinted) VALUES (1, 1, 10, 1, 'plan.pdf', 4, 4, 0.40, '2026-11-02 09:00:00');");
                // The report's two columns, user name and document name, appear tab-separated in
                // the build file, as checked below.
                var report = new JobCustomReportService(new UnitOfWorkFactory(), new RepositoryFactory()).Create(new JobCustomReport
                {
                    ReportName = "Prints",
                    ReportType = PAJobReportType.Full,
                    SearchCriteria = new JobSearchCriteria(),
                    SelectedColumns = new System.Collections.Generic.List<JobColumn> { new JobColumn { ColumnKey = "UserName" }, new JobColumn { ColumnKey = "DocumentName" } }
                });
                // a scheduled report (the report screens' CreateSchedule): its build, then the delivery of its export options
                var tasks = new PATaskService();
                var due = DateTime.Now.AddMinutes(-1);
                // The returned id of the scheduled build is reused as the export options' Id,
                // which ties the delivery to this schedule.
                int scheduled = tasks.Create(new BrareTra.RALNOTEC.Services.Reporting.ReportSource { ReportId = report.SavedId, ReportType = ReportType.AdHoc }, -1, default(PADateRangeType),
                    new System.Collections.Generic.Dictionary<string, object> { { "ScheduleName", "Prints" }, { "Active", true }, { "StartDate", due }, { "DayAndTime", due.TimeOfDay } });
                // The export options add an e-mail delivery to ann@localhost after the build.
                new BrareTra.RALNOTEC.Services.Reporting.ReportTaskService(new UnitOfWorkFactory(), new RepositoryFactory()).CreateNewReportExportOptions(-1, report.SavedId, ReportType.AdHoc,
                    new BrareTra.RALNOTEC.Services.Reporting.ReportExportOptions { Id = scheduled, Destination = new FileExportDestinationEmail { From = "braretra@localhost", To = "ann@localhost", Subject = "Prints", Message = "The report" } });

                // The first wait ends when one run has succeeded. The second starts a new runner
                // and waits until two runs have succeeded: the build and its delivery.
                RunUntil(() => tasks.GetAllWithState(PATaskState.Successful).Any());
                RunUntil(() => tasks.GetAllWithState(PATaskState.Successful).Count() == 2);

                int count;
                // Exactly one report build is stored.
                var stored = new ReportService().GetReportBuilds(new PagingInfo(), out count).Single();
                Assert.True(stored.PathsExist());
                // the build's run names the build it made (the build screen's status and "mine only" list read it)
                Assert.Equal(stored.ReportBuildId, tasks.GetAllWithState(PATaskState.Successful).Single(s => s.TaskClass == PATaskClass.AdhocReportBuild).GeneratedObjectId);
                Assert.Contains("ann\tplan.pdf", File.ReadAllText(stored.PdfPayloadPath));
                Assert.Equal(PATaskState.Successful, new ReportService().GetReportBuildsWithDeliveryStatus(new PagingInfo(), out count).Single().DeliveryStatus.State);

                // The delivery mail is awaited only after the runs are confirmed, so the earlier
                // checks fail first if nothing was sent.
                var mail = await receiving;
                Assert.Contains("RCPT TO:<ann@localhost>", mail);
                // The mail carries the build's file name, which shows the build file was part of
                // the message.
                Assert.Contains(Path.GetFileName(stored.PdfPayloadPath), mail);
            }
            finally
            {
                listener.Stop();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AStoredTaskThatFailsIsRecordedUnsuccessfulWithItsError()
        {
            var folder = Path.Combine(Path.GetTempPath(), "braretra-task-" + Guid.NewGuid().ToString("N"));
            var share = Path.Combine(folder, "share");
            Directory.CreateDirectory(share);
            try
            {
                // Valid settings are stored, so the run fails only because its destination is
                // gone.
                StoreTaskSettings(new TaskSettings { WorkingFolderPath = folder, PayloadDirectoryPath = folder, EventLogName = "events.log", ErrorLogName = "errors.log" });
                var tasks = new PATaskService();
                var exporter = new ZalnoBexUserExporter { Name = "Users to payroll", Destination = new FileExportDestinationNetworkFolder { UNCPath = share } };
                tasks.CreateTemporaryTask(exporter);
                // A `NextRun` of now is due by the time the runner checks it.
                tasks.CreateSchedule(new PATaskSchedule { TaskId = exporter.TaskId, Name = "Nightly", RepeatType = PADateTimeRepeatType.Daily, NextRun = DateTime.Now });
                // the destination is gone by the time the task runs
                Directory.Delete(share);

                RunUntil(() => tasks.GetAllWithState(PATaskState.Unsuccessful).Any());

                var run = tasks.GetAllWithState(PATaskState.Unsuccessful).Single();
                // The error text names the missing "share" folder and is stored on the run's
                // status.
                Assert.Contains("share", run.Message);
                Assert.NotNull(run.EndTimeStamp);
                // Each run logs to a folder named by its `TaskStatusId` under the working folder.
                Assert.Contains("share", File.ReadAllText(Path.Combine(folder, run.TaskStatusId.ToString(), "errors.log")));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ADueTaskWithNoTaskSettingsStoredIsRecordedUnsuccessful()
        {
            var tasks = new PATaskService();
            // No settings are stored here, unlike the other tests; the run is still recorded, with
            // an end time.
            var exporter = new ZalnoBexUserExporter { Name = "Users to payroll", Destination = new FileExportDestinationNetworkFolder { UNCPath = Path.GetTempPath() } };
            tasks.CreateTemporaryTask(exporter);
            tasks.CreateSchedule(new PATaskSchedule { TaskId = exporter.TaskId, Name = "Nightly", RepeatType = PADateTimeRepeatType.Daily, NextRun = DateTime.Now });

            RunUntil(() => tasks.GetAllWithState(PATaskState.Unsuccessful).Any());

            var run = tasks.GetAllWithState(PATaskState.Unsuccessful).Single();
            Assert.Equal(exporter.TaskId, run.TaskId);
            Assert.NotNull(run.EndTimeStamp);
        }

        [Fact]
        public void UserCheckerResetsTheAllowancesOfTheUsersOfAProfileDueForReset()
        {
            // The balances start away from the profile's defaults: BW at 3, color at -2.
            var user = new User { UserName = "jsmith", NetworkName = "jsmith", IsActive = true, BWAllowanceBalance = 3, ColorAllowanceBalance = -2 };
            new UserService().CreateUser(user);
            var due = DateTime.Now.AddMinutes(-5);
            using (var db = new BrareTraEntities())
            {
                // Profile 5 resets monthly to 100 BW and 20 color. Its reset time, passed as @p1,
                // is five minutes ago, so the profile is due at once; @p1 also sets
                // `DateModified`.
                db.Database.ExecuteSqlCommand("INSERT INTO UserProfile (UserProfileId, Name, BWAllowanceDefault, ColorAllowanceDefault, AutoResetAllowance, AutoResetAllowanceWhen, DateModified) VALUES (5, 'Staff', 100, 20, @p0, @p1, @p1)",
                    (int)PADateTimeRepeatType.Monthly, due);
                // Putting every user on profile 5 ties jsmith to the profile.
                db.Database.ExecuteSqlCommand("UPDATE User SET UserProfileId = 5");
            }

            // The wait watches the BW balance, which changes only when the reset happens.
            RunUntil(() => new UserService().GetById(user.UserId, false).BWAllowanceBalance == 100);

            var reset = new UserService().GetById(user.UserId, false);
            Assert.Equal(100, reset.BWAllowanceBalance);
            Assert.Equal(20, reset.ColorAllowanceBalance);
            // After the reset, the profile's next reset is one month after the old one: due plus
            // one month, within a second.
            using (var db = new BrareTraEntities())
                Assert.Equal(due.AddMonths(1), db.UserProfiles.Single().AutoResetAllowanceWhen.Value, TimeSpan.FromSeconds(1));

            // reset option ZeroAndNegative: only a balance at zero or below is reset
            using (var db = new BrareTraEntities())
                db.Database.ExecuteSqlCommand("UPDATE UserProfile SET AllowanceResetOption = @p0, AutoResetAllowanceWhen = @p1; UPDATE User SET BWAllowanceBalance = 3, ColorAllowanceBalance = -2",
                    (int)PABalanceResetOption.ZeroAndNegative, due);
            // With `ZeroAndNegative` and the balances set back to 3 and -2, only color at -2 is
            // reset, to 20.
            RunUntil(() => new UserService().GetById(user.UserId, false).ColorAllowanceBalance == 20);
            // BW at 3 is above zero, so it keeps its balance.
            Assert.Equal(3, new UserService().GetById(user.UserId, false).BWAllowanceBalance);
        }

        [Fact]
        public void LogArchiverRemovesTaskHistoryOlderThanTheSetDays()
        {
            // server logs on too, with no web log folder to clean
            StoreTaskSettings(new TaskSettings { AutoCleanupTaskHistoryDays = 30, AutoCleanupServerLogsDays = 10 });
            var tasks = new PATaskService();
            // At 40 days, the old status is past the 30-day limit; the recent one, at 1 day, is
            // not.
            var old = new PATaskStatus { Name = "Export", State = PATaskState.Successful, StartTimeStamp = DateTime.Now.AddDays(-40) };
            var recent = new PATaskStatus { Name = "Export", State = PATaskState.Successful, StartTimeStamp = DateTime.Now.AddDays(-1) };
            tasks.CreateStatus(old);
            tasks.CreateStatus(recent);

            // The wait ends once the old status can no longer be found.
            RunUntil(() => tasks.GetStatusById(old.TaskStatusId) == null);

            Assert.Null(tasks.GetStatusById(old.TaskStatusId));
            Assert.NotNull(tasks.GetStatusById(recent.TaskStatusId));
        }

        [Fact]
        public void ARunAskedToStopWhileNoRunnerRunsItIsCancelledWhenTheRunnerStarts()
        {
            var tasks = new PATaskService();
            // A status left as Running from an hour ago stands for a run no runner is carrying
            // out.
            var left = new PATaskStatus { Name = "Export", State = PATaskState.Running, StartTimeStamp = DateTime.Now.AddHours(-1) };
            tasks.CreateStatus(left);
            // The stop request succeeds even with no runner running.
            Assert.True(tasks.CancelStatus(left.TaskStatusId).Success);

            // Once started, the runner marks the stopped run Cancelled.
            RunUntil(() => tasks.GetStatusById(left.TaskStatusId).State == PATaskState.Cancelled);

            Assert.Equal(PATaskState.Cancelled, tasks.GetStatusById(left.TaskStatusId).State);
        }

        [Fact]
        public void ReportArchiverRemovesReportBuildsOlderThanTheSetDays()
        {
            StoreTaskSettings(new TaskSettings { AutoCleanupTaskHistoryDays = 30 });
            var reports = new BrareTra.RALNOTEC.Reporting.ReportService();
            // At 40 days, the old build is past the 30-day limit; the recent one, at 1 day, is
            // not.
            var old = new ReportBuild { ReportName = "Usage", CompletionTimeStamp = DateTime.Now.AddDays(-40) };
            var recent = new ReportBuild { ReportName = "Usage", CompletionTimeStamp = DateTime.Now.AddDays(-1) };
            reports.CreateReportBuild(old);
            reports.CreateReportBuild(recent);
            int count;
            // Both builds are stored before cleanup: the count reports two while the one-item page
            // holds the recent build.
            Assert.Equal(recent.ReportBuildId, reports.GetReportBuilds(new PagingInfo { PageIndex = 1, PageSize = 1 }, out count).Single().ReportBuildId);
            Assert.Equal(2, count);

            // The wait ends once the old build can no longer be found.
            RunUntil(() => reports.GetReportBuild(old.ReportBuildId) == null);

            Assert.Null(reports.GetReportBuild(old.ReportBuildId));
            Assert.NotNull(reports.GetReportBuild(recent.ReportBuildId));
        }

        [Fact]
        public void LogArchiverRemovesServerLogsOlderThanTheSetDays()
        {
            // Server logs older than 10 days are due for cleanup.
            StoreTaskSettings(new TaskSettings { AutoCleanupServerLogsDays = 10 });
            Directory.CreateDirectory(_webLogs);
            var old = Path.Combine(_webLogs, "old.log");
            var recent = Path.Combine(_webLogs, "recent.log");
            File.WriteAllText(old, "old");
            File.WriteAllText(recent, "recent");
            // Both the creation and last-write times of the old file are set 20 days back, past
            // the 10-day limit; the recent file keeps its current times.
            File.SetCreationTime(old, DateTime.Now.AddDays(-20));
            File.SetLastWriteTime(old, DateTime.Now.AddDays(-20));

            // The wait ends when the old file is gone; the recent one must remain.
            RunUntil(() => !File.Exists(old));

            Assert.False(File.Exists(old));
            Assert.True(File.Exists(recent));
        }
    }
}
