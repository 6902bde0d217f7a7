/*
 * Exercises the client status and deployment dialogs through their view models and the comms
 * helper, with no window shown. The repoint, open-domain and install dialogs are checked for their
 * validation messages and for what a successful run leaves behind. The repoint call is checked
 * against a pipe listener that answers with a status packet and collects what it is told. The main
 * window's computer list is driven against the nested Domain class, whose answers depend only on
 * the computer name. The open-domain and list tests both go through the process-wide provider
 * returned by ProviderFactory.GetInstance().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BrareTra.AdminClient.ClientDeployment;
using BrareTra.Common.MVVM;
using BrareTra.RALNOTEC.ClientStatusDeploy.Common;
using BrareTra.RALNOTEC.ClientStatusDeploy.InstallClientDialog;
using BrareTra.RALNOTEC.ClientStatusDeploy.Model;
using BrareTra.RALNOTEC.ClientStatusDeploy.Services;
using BrareTra.RALNOTEC.ClientStatusDeploy.ViewModels;
using BrareTra.ServiceInterface.DataContracts;
using ClientStatusPipeStandIn;
using Xunit;

namespace BrareTra.Tests
{
    public class ClientStatusDeployTests
    {
        [Fact]
        public void RepointRequestIsValidatedBeforeItIsSent()
        {
            // The URL starts with a slash in it, so the first Execute must fail validation and
            // leave the dialog open.
            var viewModel = new RepointClientWindowViewModel { ServicesUrl = "printserver/Services" };
            bool closed = false;
            // RequestClose is the only success signal watched here; the flag turns true once the
            // command accepts the URL.
            viewModel.RequestClose += (s, e) => closed = true;

            viewModel.ChangeCommand.Execute();
            Assert.False(closed);
            // Single() also asserts that the slash is the only error reported, so any second
            // validation message fails the test.
            Assert.Equal("The server address cannot contain \"/\".", viewModel.CurrentErrors.Single());

            // Once the slash is gone, the same command closes the dialog and clears the earlier
            // error instead of keeping it alongside success.
            viewModel.ServicesUrl = "printserver";
            viewModel.ChangeCommand.Execute();
            Assert.True(closed);
            Assert.True(viewModel.DialogSuccess);
            Assert.Empty(viewModel.CurrentErrors);
        }

        [Fact]
        public void RepointTellsTheClientStatusToolOverItsPipe()
        {
            // This is the packet the listening tool answers with; its URL is the one the tool
            // later sees echoed back in the repoint notice.
            var packet = new ClientStatusCallPacket { Version = "7.2.0", ServicesUrl = "https://old/Services", ProductId = "PA" };
            // The listener is opened under the helper's own pipe name and handle, so the helper's
            // calls below reach it; leaving the using block disposes it.
            using (var tool = new ClientStatusPipe(ClientStatusCommsHelper.PipeName, ClientStatusCommsHelper.HelloHandle, packet))
            {
                ClientStatusCallPacket status;
                // "." names the local machine in named-pipe syntax; the status read back is the
                // packet the listener was built with.
                Assert.True(new ClientStatusCommsHelper().GetStatus(".", out status));
                Assert.Equal("7.2.0", status.Version);

                Assert.True(new ClientStatusCommsHelper().Repoint("https://new/Services"));

                // the tool is told of the repoint, then (no saved server settings) asked to minimize
                ClientStatusCallPacket told;
                // The tool's messages arrive on their own schedule, so TryTake waits up to 20
                // seconds and returns false if nothing comes.
                Assert.True(tool.Received.TryTake(out told, TimeSpan.FromSeconds(20)));
                Assert.Equal("The services URL of this client was changed; the client restarts on it.", told.Information);
                // The notice carries the URL the tool already had, not the one passed to Repoint.
                Assert.Equal("https://old/Services", told.ServicesUrl);
                Assert.True(tool.Received.TryTake(out told, TimeSpan.FromSeconds(20)));
                // The minimize request comes second, so the order of the two takes matters.
                Assert.Equal("NOTIFY:Minimized", told.Information);
            }
        }

        [Fact]
        public void OpenDomainKeepsTheDomainAndFiltersOfTheComputerList()
        {
            var viewModel = new OpenDomainWindowViewModel();
            // Initialize must run before Visible is read; after it, the OU control is expected to
            // be visible.
            viewModel.Initialize();
            Assert.True(viewModel.Visible[BrareTra.RALNOTEC.ClientStatusDeploy.OpenDomainWindow.Ou]);

            // A null domain makes ValidateToContinue fail with exactly one error.
            viewModel.Domain = null;
            Assert.False(viewModel.ValidateToContinue());
            Assert.Equal("Enter the domain.", viewModel.CurrentErrors.Single());

            viewModel.Domain = "corp.example";
            viewModel.FilterOU = "Sales";
            viewModel.FilterComputerName = "WS";
            Assert.True(viewModel.ValidateToContinue());
            Assert.True(viewModel.DialogSuccess);
            // On success the domain, OU filter and name filter are written into the shared
            // MachinePendingProvider, where they are read back below.
            var provider = ProviderFactory.GetInstance().MachinePendingProvider;
            Assert.Equal("corp.example", provider.GetDomains().Single());
            // ComputerOUs and FilterClientSearchField act as getters when called with no argument;
            // the list test passes an argument to FilterClientSearchField to set it.
            Assert.Equal("Sales", provider.ComputerOUs());
            Assert.Equal("WS", provider.FilterClientSearchField());
        }

        [Fact]
        public void InstallNeedsThePackageAndTheServicesUrl()
        {
            var viewModel = new InstallClientDialogViewModel();
            // With nothing entered, both errors are reported at once, so validation collects every
            // missing input instead of stopping at the first.
            viewModel.InstallCommand.Execute();
            Assert.False(viewModel.DialogSuccess);
            // The errors are sorted before comparing because their order is not part of what is
            // checked.
            Assert.Equal(new[] { "Choose the client package.", "Enter the services URL the client reports to." }, viewModel.CurrentErrors.OrderBy(e => e));

            // Once both inputs are filled, the same command succeeds.
            viewModel.PathToPackage = "/tmp/client.zip";
            viewModel.ServicesUrl = "https://server/Services";
            viewModel.InstallCommand.Execute();
            Assert.True(viewModel.DialogSuccess);
        }

        /// <summary>
        /// The domain's computers as the directory, the network and the client status tools would
        /// answer: ws3 is not reached, ws1 runs the client.
        /// </summary>
        class Domain : IClientDeployService
        {
            /// <summary>
            /// Records the name of each computer Deploy was called for, in call order, with "
            /// removed" appended on an uninstall.
            /// </summary>
            public readonly List<string> Removed = new List<string>();
            public Exception LastError => null;
            /// <summary>
            /// Only the domain string that GetDomainName returns yields computers; the list test
            /// sets the name filter to "ws", which all three names contain, so all three come back.
            /// </summary>
            public IEnumerable<ClientComputer> FindComputers(string domain, string organizationalUnit = null, string nameFilter = null) =>
                new[] { "ws1", "ws2", "ws3" }.Where(n => domain == "corp.example" && n.Contains(nameFilter)).Select(n => new DomainComputer { Name = n });
            public string GetDomainName() => "corp.example";
            public DeployResult SetDomain(string domain) => DeployResult.Success;
            /// <summary>
            /// Reports success for installs and uninstalls alike.
            /// </summary>
            public DeployResult Deploy(ClientComputer computer, DeploymentOptions options) { Removed.Add(computer.Name + (options.Uninstall ? " removed" : "")); return DeployResult.Success; }
            /// <summary>
            /// ws3 is the one computer reported unreachable, which the view model shows as NoReach.
            /// </summary>
            public DeployResult CheckConnection(ClientComputer computer) => computer.Name == "ws3" ? DeployResult.NotReachable : DeployResult.Success;
            /// <summary>
            /// Sets ClientInstalled on the computer passed in, true only for ws1, so an uninstall
            /// over all computers should reach ws1 alone.
            /// </summary>
            public DeployResult QueryClientStatus(ClientComputer computer) { computer.ClientInstalled = computer.Name == "ws1"; return DeployResult.Success; }
            public DeployResult UpdateClientSettings(ClientComputer computer, string settings) => DeployResult.Success;
        }

        [Fact]
        public void ComputerListIsRefreshedFilteredAndTheClientRemoved()
        {
            // The provider is process-wide, so the domain and filter are set here instead of
            // relying on what another test left in it.
            var provider = ProviderFactory.GetInstance().MachinePendingProvider;
            provider.SetDomains(new[] { "corp.example" });
            provider.FilterClientSearchField("ws");
            var domain = new Domain();
            // Swapping in the nested Domain means every directory and network answer comes from
            // its fixed rules.
            var viewModel = new MainWindowViewModel { DeployService = domain };

            // Refresh finishes in the background; NotBusy turning true marks the list as complete,
            // and SpinUntil returns false if that takes over 20 seconds.
            viewModel.RefreshCommand.Execute();
            Assert.True(SpinWait.SpinUntil(() => viewModel.NotBusy, TimeSpan.FromSeconds(20)));
            Assert.Equal(new[] { "ws1", "ws2", "ws3" }, viewModel.Computers.Select(c => c.Name));
            // Index 2 is ws3, the computer CheckConnection reports as unreachable.
            Assert.Equal(DeploymentStatus.NoReach, viewModel.Computers[2].Status);

            // With only the unreachable filter on, ws3 is the single visible entry; filtering
            // hides entries through IsVisible rather than removing them from Computers.
            viewModel.FilterNoReach = true;
            viewModel.FilterCommand.Execute();
            Assert.Equal(new[] { "ws3" }, viewModel.Computers.Where(c => c.IsVisible).Select(c => c.Name));
            // Clearing the filters needs another FilterCommand to take effect, so every computer
            // is visible again before the selection.
            viewModel.ClearFiltersCommand.Execute();
            viewModel.FilterCommand.Execute();

            // all selected: the client is removed where it runs
            viewModel.SelectAllCommand.Execute();
            // Deploy is called only for ws1, where the client was found installed, so ws2 and ws3
            // never reach Removed.
            viewModel.UninstallCommand.Execute();
            Assert.True(SpinWait.SpinUntil(() => viewModel.NotBusy, TimeSpan.FromSeconds(20)));
            Assert.Equal(new[] { "ws1 removed" }, domain.Removed);
            Assert.Equal(DeploymentStatus.Success, viewModel.Computers[0].Status);
            // The finished computer is left deselected, with a Success status.
            Assert.False(viewModel.Computers[0].IsSelected);
        }
    }
}
