/*
 * Changes the services URL a client reports to. The entered URL is checked by a view model, sent
 * to the deployment service on a worker thread, and then passed to the local client status tool.
 * Errors are shown in full, and the service proxy is released in every case. The window closes
 * afterwards whether the update succeeded or threw.
 */
using BrareTra.Common.WPF;
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using BrareTra.RALNOTEC.ClientDeployAuditService;

namespace BrareTra.RALNOTEC.ClientStatusDeploy
{
    public partial class RepointClientWindow : BaseDeployWindow
    {
        public RepointClientWindow()
        {
            InitializeComponent();
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                txtServicesUrl.Focus();
            }));
        }

        private async void UpdateServicesUrl_Click(object sender, RoutedEventArgs e)
        {
            // A fresh view model is built for each click from the current text rather than taken
            // from DataContext.
            var viewModel = new ViewModels.RepointClientWindowViewModel { ServicesUrl = txtServicesUrl.Text };
            if (!viewModel.ValidateToContinue())
            {
                MessageBox.Show(string.Join(Environment.NewLine, viewModel.CurrentErrors));
                return;
            }
            ClientDeployAuditServiceClient clientDeployAuditServiceClient = CreateServiceClient();
            try
            {
                // Read on the UI thread before Task.Run, since controls cannot be accessed from
                // the worker thread.
                string configPath = ConfigPath;
                string servicesUrl = txtServicesUrl.Text;
                await Task.Run(() => clientDeployAuditServiceClient.RepointClient(configPath, servicesUrl, "", true));
                // the Client Status tool of this computer is told, and restarts the client on the new URL
                new Common.ClientStatusCommsHelper().Repoint(servicesUrl);
                MessageBox.Show("Updated Client Uri to: " + txtServicesUrl.Text + ", Complete!.");
            }
            catch (Exception ex)
            {
                // ToString includes the exception type and stack trace, not just the message.
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                // The proxy is released whether the repoint succeeded or threw; a faulted proxy is aborted.
                if (clientDeployAuditServiceClient.State == CommunicationState.Faulted)
                    clientDeployAuditServiceClient.Abort();
                else
                    clientDeployAuditServiceClient.Close();
            }

            // Reached after both success and a caught error, but not after failed validation,
            // which returns earlier and keeps the window open.
            Close();
        }
    }
}
