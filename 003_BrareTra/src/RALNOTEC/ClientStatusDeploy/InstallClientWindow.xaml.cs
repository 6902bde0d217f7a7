/*
 * Gathers a client package path and install target and checks them through its view model. It then
 * asks the deployment service to install the client and, when that succeeds, to repoint the client
 * to the entered services URL. Service calls run on worker threads through Task.Run so the window
 * stays responsive. The proxy is closed after the calls, or aborted when any call throws, and the
 * outcome is shown in a message box.
 */
using BrareTra.Common.WPF;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using BrareTra.RALNOTEC.ClientDeployAuditService;

namespace BrareTra.RALNOTEC.ClientStatusDeploy
{
    public partial class InstallClientWindow : BaseDeployWindow
    {
        public InstallClientWindow()
        {
            InitializeComponent();
            // Supplies InstallCommand, DialogSuccess, CurrentErrors and ServicesUrl, which the
            // install handler reads.
            DataContext = new InstallClientDialog.InstallClientDialogViewModel();
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // Focus is deferred to Loaded priority so it is set after layout has finished.
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                txtPackagePath.Focus();
            }));
        }

        private void BrowsePackage_Click(object sender, RoutedEventArgs e)
        {
            // The current text box value is used as the starting directory for browsing.
            Microsoft.Win32.OpenFileDialog installerPackageBrowse = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "ZIP files (*.zip)|*.zip",
                Multiselect = false,
                InitialDirectory = txtPackagePath.Text
            };

            bool? dialogResult = installerPackageBrowse.ShowDialog();
            if (dialogResult == true)
            {
                string path = installerPackageBrowse.FileName;
                txtPackagePath.Text = path;
            }
            else
            {
                // Cancelling leaves the existing path in the text box unchanged.
                return;
            }
        }

        private async void InstallClient_Click(object sender, RoutedEventArgs e)
        {
            // the package and the services URL are checked first
            var viewModel = (InstallClientDialog.InstallClientDialogViewModel)DataContext;
            // DialogSuccess is read as soon as Execute returns, so the command has to finish its
            // checks synchronously.
            viewModel.InstallCommand.Execute();
            if (!viewModel.DialogSuccess)
            {
                MessageBox.Show(string.Join(Environment.NewLine, viewModel.CurrentErrors));
                return;
            }
            ClientDeployAuditServiceClient clientDeployAuditServiceClient = CreateServiceClient();
            InstallResult installResult = null;
            // Values are read here on the UI thread, because the text boxes cannot be touched from
            // inside Task.Run.
            string configPath = ConfigPath;
            string packagePath = txtPackagePath.Text;
            string installTo = txtInstallTo.Text;
            try
            {
                await Task.Run(() => installResult = clientDeployAuditServiceClient.InstallClient(new InstallClientWindowArgs
                {
                    ConfigPath = configPath,
                    PackagePath = packagePath,
                    InstallTo = installTo
                }));

                // the installed client reports to the services URL given
                string servicesUrl = viewModel.ServicesUrl;
                // Repointing is skipped when the install returned null or reported failure.
                if (installResult != null && !installResult.Failed)
                    await Task.Run(() => clientDeployAuditServiceClient.RepointClient(configPath, servicesUrl, "", true));

                // Close is reached only after both calls return without throwing.
                clientDeployAuditServiceClient.Close();
            }
            catch (Exception ex)
            {
                // Abort discards the channel without the graceful close, which could itself throw
                // on a faulted channel.
                clientDeployAuditServiceClient.Abort();
                MessageBox.Show(ex.Message);
                return;
            }

            // An exception from the calls is shown above, so only a returned result reaches this
            // branch.
            if (installResult.Failed)
            {
                MessageBox.Show(installResult.Message);
            }
            else
            {
                // Reached only when a result came back and Failed is false.
                MessageBox.Show("Client Deployment Completed Successfully.");
            }
        }
    }
}
