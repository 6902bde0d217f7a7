/*
 * Asks the deployment service whether the entered open domain is valid. When it is and the view
 * model's own checks also pass, the window replaces itself with the install client window under
 * the same owner. The view model is initialized before it becomes the DataContext. A service
 * failure is shown with its message and leaves this window open.
 */
using BrareTra.Common.WPF;
using System;
using System.Windows;
using System.Windows.Threading;
using BrareTra.RALNOTEC.ClientDeployAuditService;

namespace BrareTra.RALNOTEC.ClientStatusDeploy
{
    public partial class OpenDomainWindow : BaseDeployWindow
    {
        /// <summary>
        /// The window's parts its view model shows or hides.
        /// </summary>
        public const string ComputerFilterOptionColumn = "ComputerFilterOptionColumn";
        public const string ChooseDomain = "ChooseDomain";
        public const string Ou = "Ou";

        public OpenDomainWindow()
        {
            InitializeComponent();
            var viewModel = new ViewModels.OpenDomainWindowViewModel();
            viewModel.Initialize();
            DataContext = viewModel;
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                // Any text is cleared each time the content renders, so the domain box always
                // starts empty.
                txtDomain.Text = string.Empty;
                txtDomain.Focus();
            }));
        }

        private void OpenDomain_Click(object sender, RoutedEventArgs e)
        {
            // Empty or whitespace-only input does nothing and shows no message.
            if (!string.IsNullOrWhiteSpace(txtDomain.Text))
            {
                ClientDeployAuditServiceClient clientDeployAuditServiceClient = CreateServiceClient();
                bool result;
                try
                {
                    // The call runs synchronously on the UI thread, so the window does not respond
                    // while it waits.
                    result = clientDeployAuditServiceClient.ValidateOpenDomain(txtDomain.Text);
                    clientDeployAuditServiceClient.Close();
                }
                catch (Exception ex)
                {
                    clientDeployAuditServiceClient.Abort();
                    MessageBox.Show($"Open Domain '{txtDomain.Text}' could not be validated: {ex.Message}");
                    return;
                }
                // the domain, unit and name filter are kept for the computer list
                if (result && ((ViewModels.OpenDomainWindowViewModel)DataContext).ValidateToContinue())
                {
                    // This window closes first, and the new window takes over its Owner.
                    // ShowDialog then blocks until the install window is closed.
                    this.Close();
                    InstallClientWindow winInstallClientWindow = new InstallClientWindow();
                    winInstallClientWindow.Owner = this.Owner;
                    winInstallClientWindow.ShowDialog();
                }
                else
                {
                    // Shown both when the service rejects the domain and when ValidateToContinue
                    // fails; the latter is only asked when the service accepted.
                    MessageBox.Show($"Open Domain '{txtDomain.Text}' is not valid.");
                }
            }
        }
    }
}
