using System.ComponentModel;
using System.Windows;

namespace BrareTra.Common.WPF
{
    /// <summary>
    /// Base Window
    /// Fire the base view model method when the view is loaded.
    /// </summary>
    public class BaseWindow : Window
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public BaseWindow()
        {
            // Wired in the constructor so every derived window forwards load and close to a
            // DataContext that implements IViewModelWindowsEventHandler.
            Loaded += Window_Loaded;
            Closing += Window_Closing;
        }

        /// <summary>
        /// Show a modal window with a bound ViewModel
        /// </summary>
        /// <typeparam name="V">View Model Type</typeparam>
        /// <typeparam name="W">Window Type</typeparam>
        /// <param name="viewModel">View Model to use - must be the DataContext of the window</param>
        /// <param name="window">Window to show</param>
        /// <returns></returns>
        public bool ShowModalWindow<V, W>(V viewModel, W window) where V : BaseDialogViewModel where W : BaseWindow
        {
            // Initialize runs before the DataContext is set, so bindings first see the initialized
            // state.
            viewModel.Initialize();
            window.DataContext = viewModel;
            window.Owner = this;

            // Only DialogSuccess true sets DialogResult. Any other close makes ShowDialog return
            // false.
            viewModel.RequestClose += (closer, args) =>
            {
                if ((closer as V).DialogSuccess)
                    window.DialogResult = true;
                window.Close();
            };


            // A modal dialog closed any other way returns false, so Value always has a result.
            return window.ShowDialog().Value;
        }

        /// <summary>
        /// Fire the view model Window Loaded if it has the right type.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            IViewModelWindowsEventHandler vm = this.DataContext as IViewModelWindowsEventHandler;
            if (vm != null)
                vm.HandleWindowLoaded();
        }

        /// <summary>
        /// Fire the view model Window Closing if it has the right type.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Window_Closing(object sender, CancelEventArgs e)
        {
            IViewModelWindowsEventHandler vm = this.DataContext as IViewModelWindowsEventHandler;
            if (vm != null)
                e.Cancel = !vm.HandleWindowClosing();
        }
    }
}
