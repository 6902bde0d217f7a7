using System.Windows;
using System.Windows.Controls;
using BrareTra.RALNOTEC.DBConnectionWizard.Wizards;
using BrareTra.Setup.Engines;

namespace BrareTra.RALNOTEC.DBConnectionWizard.Views
{
    /// <summary>
    /// The upgrade's last page: brings the database's schema to this version's, then the wizard
    /// exits; a failed upgrade stays on the page.
    /// </summary>
    public partial class UpgradeHDB : UserControl
    {
        public UpgradeHDB()
        {
            InitializeComponent();
        }

        private void GoButton_Click(object sender, RoutedEventArgs e)
        {
            if (DatabaseOps.UpgradeDatabase())
                Startup.CWizard.ExitSafely();
            else
                txtStatus.Text = "The database could not be upgraded.";
        }
    }
}
