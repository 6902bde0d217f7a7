using System.Windows;
using BrareTra.RALNOTEC.DBMigrationWizard.ViewModels;

namespace BrareTra.RALNOTEC.DBMigrationWizard
{
    /// <summary>
    /// Shows the wizard window on its view model and shuts down when the wizard asks to exit.
    /// </summary>
    public partial class App : System.Windows.Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var window = new MainWindow();
            var viewModel = new MainWindowViewModel(new MessageBoxService(window));
            if (!viewModel.Initialize())
            {
                Shutdown(1);
                return;
            }
            viewModel.RequestExit += (sender, args) => Shutdown(viewModel.WizardSuccess ? 0 : 1);
            window.DataContext = viewModel;
            window.Show();
        }
    }
}
