/*
 * Informational view with no behavior of its own, shown by AskAdminCredentials when upgrades are
 * flagged as available.
 */
using BrareTra.RALNOTEC.DBConnectionWizard.Wizards;
using System.Windows;
using System.Windows.Controls;

namespace BrareTra.RALNOTEC.DBConnectionWizard.Views
{
    /// <summary>
    /// Interaction logic for NoUpgrade.xaml
    /// </summary>
    public partial class NoUpgrade : UserControl
    {
        public NoUpgrade()
        {
            InitializeComponent();
        }
    }
}
