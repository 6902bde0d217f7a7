/*
 * Drives the network settings controller against the kernel's real services. The first test checks
 * that saving a domain account rewrites the stored credentials of embedded devices set to the
 * Network option and leaves other devices' credentials alone. It also checks that the edit form
 * never shows the plain password while settings keep it, and that a blank user name is refused
 * without touching what was saved. The second test records one finished status for a temporary
 * directory clean-up task and checks that the controller reports that status's update time,
 * formatted day first to the minute.
 */
using System;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.NetworkSettings;
using BrareTra.Web.Infrastructure;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The network settings page's domain account (DomainAuthenticationEdit) and directory clean-up
    /// time (CleanupTaskUpdated).
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        [Fact]
        public void DomainAccountIsSetOnTheNetworkSignInAgentsAndKeptAnEmptyUserRefused()
        {
            // The static settings cache is set up with web stores, backed by the kernel's retrieve
            // service, before any controller call reads settings through it.
            CachedSettings.Setup(_kernel.Get<SettingsRetrieveService>(), null, null, new WebCachedSettingsStore(), new WebCachedLicenseStore());
            var embedded = _kernel.Get<IEmbeddedService>();
            var network = new EmbeddedCopier(PACopierType.LexmarkEmbedded) { Name = "Hall", SerialNumber = "L1" };
            // Only this device uses the Network option, so only its stale credentials are expected
            // to be replaced. The other device has no option set and must keep its own.
            network.CommunicationUserAuthInfo = new CopierAuthInfo { AuthOption = CopierAuthOption.Network, UserName = "old", Password = "old-pw" };
            var account = new EmbeddedCopier(PACopierType.LexmarkEmbedded) { Name = "Desk", SerialNumber = "L2" };
            account.CommunicationUserAuthInfo = new CopierAuthInfo { UserName = "admin", Password = "pw" };
            Assert.True(embedded.CreateEmbedded(network).Success && embedded.CreateEmbedded(account).Success);

            // A single save must push both the new user name and the new password onto the Network
            // device, while the second device still reports its original user name.
            var saved = Controller<NetworkSettingsController>().DomainAuthenticationEdit(new DomainAuthenticationViewModel { DomainUsername = @"CORP\svc", DomainPassword = new RALNOTEC.Web.ViewModels.Shared.EncryptedPasswordViewModel("secret") });
            Assert.True((bool)Field(saved, "success"));
            Assert.Equal(@"CORP\svc", embedded.GetEmbedded(network.DeviceId).CommunicationUserAuthInfo.UserName);
            Assert.Equal("secret", embedded.GetEmbedded(network.DeviceId).CommunicationUserAuthInfo.Password);
            Assert.Equal("admin", embedded.GetEmbedded(account.DeviceId).CommunicationUserAuthInfo.UserName);

            // Reopening the form shows the saved user name but a password value that differs from
            // the plain one. The settings service still holds the plain password underneath.
            var shown = (DomainAuthenticationViewModel)((ViewResult)Controller<NetworkSettingsController>().DomainAuthenticationEdit()).Model;
            Assert.Equal(@"CORP\svc", shown.DomainUsername);
            Assert.NotEqual("secret", shown.DomainPassword.Password);
            Assert.Equal("secret", _kernel.Get<ISettingsService>().GetNetworkSettings().DirectorySettings.DomainPassword);

            // A whitespace-only user name fails the save, and the account saved earlier stays in
            // the network settings.
            var refused = Controller<NetworkSettingsController>().DomainAuthenticationEdit(new DomainAuthenticationViewModel { DomainUsername = " " });
            Assert.False((bool)Field(refused, "success"));
            Assert.Equal(@"CORP\svc", _kernel.Get<ISettingsService>().GetNetworkSettings().DirectorySettings.DomainUsername);
        }

        [Fact]
        public void CleanupTaskUpdatedTellsTheDirectoryCleanupsNewestRun()
        {
            // The task only needs to exist as a temporary task. What matters is the status added
            // next, whose update stamp, not its start stamp, is what the controller reports.
            var tasks = _kernel.Get<IPATaskService>();
            var cleanup = new ActiveDirectoryCleanupTask { Name = "Directory clean-up" };
            Assert.True(tasks.CreateTemporaryTask(cleanup).Success);
            tasks.CreateStatus(new PATaskStatus { TaskId = cleanup.TaskId, Name = cleanup.Name, TaskClass = PATaskClass.System, State = PATaskState.Successful, StartTimeStamp = new DateTime(2024, 3, 5, 14, 0, 0), UpdateTimeStamp = new DateTime(2024, 3, 5, 14, 7, 0) });

            // The expected text is day/month/year hours:minutes taken from the update stamp. The
            // start stamp, seven minutes earlier, would not match.
            Assert.Equal("05/03/2024 14:07", Field(Controller<NetworkSettingsController>().CleanupTaskUpdated(), "lastUpdated"));
        }
    }
}
