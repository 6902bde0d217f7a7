/*
 * Code-behind for the SQL login view that copies the password box's value into the wizard view
 * model's current page.
 */
using System.Windows;
using System.Windows.Controls;
using BrareTra.RALNOTEC.DBConnectionWizard.Wizards;
using BrareTra.RALNOTEC.DBConnectionWizard.Properties;

namespace BrareTra.RALNOTEC.DBConnectionWizard.Views
{
    /// <summary>
    /// Interaction logic for AskDBName.xaml
    /// </summary>
    public partial class AskDBName : UserControl
    {
        public AskDBName()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both casts assume DataContext is a WizardViewModel whose CurrentPage is a
        /// SqlLoginInfoPage; any other pair throws InvalidCastException.
        /// </summary>
        private void Password_Changed(object sender, RoutedEventArgs e)
        {
            ((DBMaintenance.SqlLoginInfoPage)((DBMaintenance.WizardViewModel)DataContext).CurrentPage).SecurePassword = ((PasswordBox)sender).SecurePassword;
        }
    }
}
