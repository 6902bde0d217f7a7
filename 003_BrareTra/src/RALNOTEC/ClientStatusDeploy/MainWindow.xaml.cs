/*
 * Code-behind for the main window. It sets the window's view model and opens modal child windows
 * from click handlers. Each child is owned by the main window, and ShowDialog blocks until that
 * child closes. About passes the running assembly's version into the dialog's view model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using BrareTra.Common.WPF;

namespace BrareTra.RALNOTEC.ClientStatusDeploy
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : BaseWindow
    {
        public MainWindow()
              : base()
        {
            InitializeComponent();
            DataContext = new BrareTra.AdminClient.ClientDeployment.MainWindowViewModel();
        }

        private void OpenDomain_Click(object sender, RoutedEventArgs e)
        {
            // The dialog result is ignored, so this only opens the window.
            new OpenDomainWindow { Owner = this }.ShowDialog();
        }

        private void Repoint_Click(object sender, RoutedEventArgs e)
        {
            new RepointClientWindow { Owner = this }.ShowDialog();
        }

        private void About_Click(object sender, RoutedEventArgs e)
        {
            // Reads the version from the executing assembly's own metadata.
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            new AboutWindow { Owner = this, DataContext = new InstallClientDialog.AboutDialogViewModel { ProductName = App.ProductName, Version = version } }.ShowDialog();
        }

        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
