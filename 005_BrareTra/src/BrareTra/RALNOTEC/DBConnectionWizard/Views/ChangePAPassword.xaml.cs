/*
 * View that sets the new database password. Its Go button branches on
 * DBConnWizard.UpgradesAvailable. On a fresh install it changes the password in the database,
 * stores its cipher text, replaces and starts the monitoring service, optionally launches the
 * application and exits. On an upgrade it only stores the cipher text and continues to UpgradeHDB.
 * Failures replace the center panel's content with an error message.
 */
using System.Windows;
using System.Windows.Controls;
using BrareTra.RALNOTEC.DBConnectionWizard.Wizards;
using BrareTra.RALNOTEC.DBConnectionWizard.Properties;
using System.Security;
using BrareTra.Common.Engines;
using BrareTra.Common.Engines.Diagnostics;
using BrareTra.Setup.Engines.WPF;
using BrareTra.Setup.Engines;

namespace BrareTra.RALNOTEC.DBConnectionWizard.Views
{
    /// <summary>
    /// Interaction logic for ChangePAPassword.xaml
    /// </summary>
    public partial class ChangePAPassword : UserControl
    {
        public ChangePAPassword()
        {
            InitializeComponent();
            CurrentLogger.Instance.LogEntry(string.Format("{0} - {1} - {2}.",
                Properties.Resources.PA_DB_PASSWORD_INFO_A,
                Properties.Resources.PA_DB_CHANGE_PASSWORD_INFO_C,
                Properties.Resources.OP_TO_CHANGE_PASS_INFO_C));
        }

        private void GoButton_Click(object sender, RoutedEventArgs e)
        {
            // Install path: change the password, store its cipher text, restart the service, then
            // exit. Upgrade path: store the cipher text and move on to UpgradeHDB.
            if (DBConnWizard.UpgradesAvailable == false)
            {
                // If the database rejects the change, the else branch shows a try-again message
                // and the view stays, so another password can be entered.
                if (DatabaseOps.ChangeDatabasePassword(txtPassword.SecurePassword))
                {
                    UpdateSysInfoHelper.UpdateDatabasePasswordCipherText_During_Install(txtPassword.SecurePassword);

                    // The service is replaced and started only after the password and its cipher
                    // text are in place.
                    if (ServiceEngine.ReplaceMonitoringServiceExe_And_Start() == false)
                    {
                        // When the service fails to start, the wizard does not exit; the error
                        // replaces the panel content instead.
                        ErrorMessage errMessage = new ErrorMessage();
                        errMessage.Text = Properties.Resources.SETUP_START_MR_SERVICE_ERR_A;
                        errMessage.ShowTitle = false;
                        Startup.WizardCenterStackPanel.Children.Clear();
                        Startup.WizardCenterStackPanel.Children.Add(errMessage);
                    }
                    else
                    {
                        // The application is launched only if the user opted in, with the reboot
                        // option passed along, and this happens before the wizard exits.
                        if (UserOption.Instance.LaunchApplication == true)
                            BaseProgram.LaunchRALNOTEC(BaseProgram.GetRebootOption());

                        Startup.CWizard.ExitSafely();                        
                    }                    

                    // Only a password the database took has its cipher text stored (above).
                    return;
                }
                else
                {
                    ErrorMessage errMessage = new ErrorMessage();
                    errMessage.Text = Properties.Resources.CHANGE_PASS_TRY_AGAIN_A;
                    errMessage.ShowTitle = false;
                    Startup.WizardCenterStackPanel.Children.Clear();
                    Startup.WizardCenterStackPanel.Children.Add(errMessage);
                }
            }
            else
            {
                // The upgrade path never calls ChangeDatabasePassword; it stores the cipher text
                // through the upgrade-specific helper instead.
                UpdateSysInfoHelper.UpdateDatabasePasswordCipherText_During_Upgrade(txtPassword.SecurePassword);
                Startup.ShowViewHideFooterWrapper(new UpgradeHDB());
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Resets the shared exit flag to NoFlags before leaving. AskAdminCredentials' cancel
            // exits without touching the flag.
            DBConnWizard.ExitFlag = ExitFlag.NoFlags;
            Startup.CWizard.ExitSafely();
        }
    }
}
