/*
 * Main window of the migration wizard; its code only passes PasswordBox contents on to the view
 * models.
 */
using System.Windows;
using System.Windows.Controls;
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.DBMigrationWizard.ViewModels;

namespace BrareTra.RALNOTEC.DBMigrationWizard
{
    public partial class MainWindow : BaseWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        // a PasswordBox can't be bound: its secure password is handed to the page here

        private void SQLPassword_Changed(object sender, RoutedEventArgs e)
        {
            ((SQLLoginInfoViewModel)((PasswordBox)sender).DataContext).SecurePassword = ((PasswordBox)sender).SecurePassword;
        }

        /// <summary>
        /// Hands over the SecureString itself, never plain text. A DataContext of any type other
        /// than SetPAPasswordViewModel throws InvalidCastException, as the SQL handler above does
        /// with SQLLoginInfoViewModel.
        /// </summary>
        private void PAPassword_Changed(object sender, RoutedEventArgs e)
        {
            ((SetPAPasswordViewModel)((PasswordBox)sender).DataContext).PAPassword = ((PasswordBox)sender).SecurePassword;
        }
    }
}
