/*
 * View that asks for the database password. It writes a log entry when created. Its Go button
 * first stops the monitoring service and then hands control to ChangePAPassword. On the upgrade
 * path it also stores the typed password through UpdateSysInfoHelper and sets two shared
 * DBConnWizard flags.
 */
using System.Windows;
using System.Windows.Controls;
using BrareTra.RALNOTEC.DBConnectionWizard.Wizards;
using BrareTra.RALNOTEC.DBConnectionWizard.Properties;
using BrareTra.Common.Engines.Diagnostics;
using BrareTra.Common.Engines;
using System.Security;
using BrareTra.Setup.Engines;
using BrareTra.Setup.Engines.WPF;

namespace BrareTra.RALNOTEC.DBConnectionWizard.Views
{
    /// <summary>
    /// Interaction logic for AskPAPassword.xaml
    /// </summary>
    public partial class AskPAPassword : UserControl
    {
        public AskPAPassword()
        {
            InitializeComponent();
            // The entry joins three resource strings as "first - second - third."
            CurrentLogger.Instance.LogEntry(string.Format("{0} - {1} - {2}.", Properties.Resources.PA_DB_PASSWORD_INFO_A, Properties.Resources.CURRENT_PASS_IS_BLANK_INFORM, Properties.Resources.SP_MONITORING_SERVICE_START_ATTEMPT));
        }

        private void GoButton_Click(object sender, RoutedEventArgs e)
        {
            // The service must stop before anything else. If it doesn't, the view shows the error
            // with an extra hint, logs the failure and returns without advancing, so Go can be
            // pressed again.
            if (ServiceEngine.StopMonitoringService() == false)
            {
                ErrorMessage errMessage = new ErrorMessage();
                errMessage.Text = string.Format("{0}.", Properties.Resources.SETUP_STOP_MR_SERVICE_ERR_A);
                errMessage.AddToErrorMessageEnd(Properties.Resources.MR_SERVICE_STOP_INFO_MESS_C);    
                errMessage.ShowTitle = false;
                Startup.WizardCenterStackPanel.Children.Clear();
                Startup.WizardCenterStackPanel.Children.Add(errMessage);
                CurrentLogger.Instance.LogEntry(string.Format("{0}.", Properties.Resources.SETUP_STOP_MR_SERVICE_ERR_A));
                return;
            }

            if (DBConnWizard.UpgradesAvailable == true)
            {
                // Only the upgrade path records the typed password; the install path moves on
                // without it.
                UpdateSysInfoHelper.SetPAPassword(txtPassword.Password.ToString());
                Startup.ShowViewHideFooterWrapper(new ChangePAPassword());
                // The flags are set after the next view has been created and shown, so
                // ChangePAPassword's constructor runs before they change.
                DBConnWizard.PerformingUpgrade = true;
                DBConnWizard.UpgradePAandDB = false;
            }
            else
            {
                Startup.ShowViewHideFooterWrapper(new ChangePAPassword());
            }
        }
    }
}
