using System.Windows;
using System.Windows.Controls;
using BrareTra.RALNOTEC.DBConnectionWizard.Models;
using BrareTra.RALNOTEC.DBConnectionWizard.ViewModels;
using BrareTra.RALNOTEC.DBConnectionWizard.Views;

namespace BrareTra.RALNOTEC.DBConnectionWizard.Wizards
{
    /// <summary>
    /// Runs the interactive wizard in its main window: the first page the wizard view model picks,
    /// then the views that each page's buttons show in the window's center panel.
    /// </summary>
    internal static class Startup
    {
        private static MainWindow _window;

        public static DBConnWizard CWizard { get; } = new DBConnWizard();

        public static StackPanel WizardCenterStackPanel
        {
            get { return _window.WizardCenterStackPanel; }
        }

        public static void AssignCurrentWindow(MainWindow window)
        {
            _window = window;
        }

        /// <summary>
        /// No database is set up yet: the page that names the database and creates it.
        /// </summary>
        public static void StartFirstTimeInstallWizard()
        {
            StartWizard(true);
        }

        /// <summary>
        /// The installation has its database: the upgrade, or the administrator gate before the
        /// database password is changed.
        /// </summary>
        public static void SelectUpgradeWizard()
        {
            StartWizard(false);
        }

        public static void ShowViewHideFooterWrapper(UserControl view)
        {
            WizardCenterStackPanel.Children.Clear();
            WizardCenterStackPanel.Children.Add(view);
            _window.Footer.Visibility = Visibility.Collapsed;
        }

        private static void StartWizard(bool firstTimeInstall)
        {
            var context = new WizardContext { FirstTimeInstall = firstTimeInstall, PageShown = ShowPage };
            _window.DataContext = new WizardViewModel(DBConnWizard.Settings, context, DBConnWizard.Database);
        }

        private static void ShowPage(WizardPage page)
        {
            switch (page.Step)
            {
                case WizardStep.DatabaseName:
                    var wizard = new DBMaintenance.WizardViewModel(new DBMaintenance.Data.WizardContext { Settings = DBConnWizard.Settings, Database = DBConnWizard.Database });
                    wizard.QuitRequested += (sender, e) => CWizard.ExitSafely();
                    ShowViewHideFooterWrapper(new AskDBName { DataContext = wizard });
                    break;
                case WizardStep.PAPassword:
                    ShowViewHideFooterWrapper(new AskPAPassword());
                    break;
                default:
                    ShowViewHideFooterWrapper(new AskAdminCredentials());
                    break;
            }
        }
    }
}
