using BrareTra.Common.WPF;
using System;
using System.Windows;
using System.Windows.Threading;
using BrareTra.RALNOTEC.ClientDeployAuditService;

namespace BrareTra.RALNOTEC.ClientStatusDeploy
{
    public partial class OpenDomainWindow : BaseDeployWindow
    {
        public OpenDomainWindow()
        {
            InitializeComponent();
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // Clears any leftover text each time the window is shown, then focuses the box once
            // layout is done.
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                txtDomain.Text = string.Empty;
                txtDomain.Focus();
            }));
        }

        private void OpenDomain_Click(object sender, RoutedEventArgs e)
        {
            // Blank or whitespace input does nothing, with no message and no service call.
            if (!string.IsNullOrWhiteSpace(txtDomain.Text))
            {
                ClientDeployAuditServiceClient clientDeployAuditServiceClient = CreateServiceClient();
                // Synchronous call on the UI thread; the window is unresponsive until the service
                // answers.
                bool result = clientDeployAuditServiceClient.ValidateOpenDomain(txtDomain.Text);
                clientDeployAuditServiceClient.Close();
                if (result)
                {
                    // This window is closed before the install window opens, and the install
                    // window takes this window's owner, so it stays tied to the main window.
                    this.Close();
                    InstallClientWindow winInstallClientWindow = new InstallClientWindow();
                    winInstallClientWindow.Owner = this.Owner;
                    winInstallClientWindow.ShowDialog();
                }
                else
                {
                    MessageBox.Show($"Open Domain '{txtDomain.Text}' is not valid.");
                }
            }
        }
    }
}
