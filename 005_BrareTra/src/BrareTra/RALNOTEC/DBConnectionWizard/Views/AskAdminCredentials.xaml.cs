/*
 * Admin login view. Go checks the typed password through LoginHelper. On success it moves the
 * wizard to a next view chosen by the shared DBConnWizard.UpgradesAvailable flag. On failure it
 * replaces the center panel's content with an error.
 */
using System.Windows;
using System.Windows.Controls;
using BrareTra.RALNOTEC.DBConnectionWizard.Wizards;
using BrareTra.RALNOTEC.DBConnectionWizard.Properties;
using BrareTra.Setup.Engines.WPF;
using System.Security.Cryptography.X509Certificates;


namespace BrareTra.RALNOTEC.DBConnectionWizard.Views
{
    /// <summary>
    /// Interaction logic for AskAdminCredentials.xaml
    /// </summary>
    public partial class AskAdminCredentials : UserControl
    {
        public AskAdminCredentials()
        {
            InitializeComponent();
        }

        private void GoButton_Click(object sender, RoutedEventArgs e)
        {
            // The SecurePassword goes straight to the check, so the plain text is not read here.
            if (LoginHelper.CheckAdminPassword(txtLoginPassword.SecurePassword))
            {
                if (DBConnWizard.UpgradesAvailable == true)
                {
                    // When upgrades are flagged as available, NoUpgrade is shown; otherwise the
                    // flow goes on to AskPAPassword.
                    Startup.ShowViewHideFooterWrapper(new NoUpgrade());
                }
                else
                {
                    Startup.ShowViewHideFooterWrapper(new AskPAPassword());
                }
                
            }
            else
            {
                ErrorMessage errMessage = new ErrorMessage();
                errMessage.Text = Properties.Resources.BAD_ADMIN_PASSWORD;
                errMessage.ShowTitle = false;
                // Clearing first leaves the error as the only content of the center panel.
                Startup.WizardCenterStackPanel.Children.Clear();
                Startup.WizardCenterStackPanel.Children.Add(errMessage);
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Startup.CWizard.ExitSafely();
        }
    }
}
