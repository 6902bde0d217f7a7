using System.ComponentModel;
using System.Windows;

namespace BrareTra.Common.WPF
{
    /// <summary>
    /// Base window class that supports a bool result and initializes all standard window members, while providing them to be overridable from the implementation.
    /// </summary>
    public class BaseWindow : Window
    {
        /// <summary>Initializes a new instance of the BaseWindow class.</summary>
        public BaseWindow() : base()
        {
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Load and close events are hooked here, so every derived window forwards them to its
            // view model without extra code.
            this.Loaded += BaseWindow_Loaded;
            this.Closing += BaseWindow_Closing;
        }
        /// <summary>
        /// Derives the view model type and existential logic for showing a modal window. This will handle cancel and OK, or try/catch, conform to MVVM, and interpret the result in a manner controlled from the ViewModel.
        /// Use this method to derive a bool return value - usually done after simple data entry windows to get a bool conversion of cancel or OK.
        /// </summary>
        /// <typeparam name="V">The type of the ViewModel to show in the window.</typeparam>
        /// <typeparam name="W">The type of the window (this type) to create.</typeparam>
        /// <param name="viewModel">Implementation derived view model.</param>
        /// <param name="window">Unitialized window instance.</param>
        public bool ShowModalWindow<V, W>(V viewModel, W window)
                where V : BaseDialogViewModel
                where W : BaseWindow
        {
            // The view model is disposed once the dialog returns, even if ShowDialog throws.
            using (viewModel)
            {
                window.DataContext = viewModel;
                // The view model closes the window by raising RequestClose, so it needs no
                // reference to the window.
                viewModel.RequestClose += (closer, args) => window.Close();
                var result = window.ShowDialog();
                // A null dialog result, such as closing without setting DialogResult, is reported
                // as false.
                return result.GetValueOrDefault();
            }
        }


        /// <summary>Handles the Loaded event of the Window Control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void BaseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Forwarding happens only when the DataContext is a BaseViewModel. Any other
            // DataContext is ignored.
            if (this.DataContext != null && this.DataContext is BaseViewModel)
            {
                ((BaseViewModel)this.DataContext).HandleWindowLoaded();
            }
        }
        /// <summary>Handles the Closing event of the BaseWindow control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        void BaseWindow_Closing(object sender, CancelEventArgs e)
        {
            if (this.DataContext != null && this.DataContext is BaseViewModel)
            {
                // If the view model returns false, closing is cancelled and the window stays open.
                e.Cancel = !((BaseViewModel)this.DataContext).HandleWindowClosing();
            }
        }
    }
}
