/*
 * Base WPF window that hooks its own Loaded and Closing events on construction and can show
 * another window modally with a dialog view model as its data context, closing that window when
 * the view model raises Close.
 */
using System.ComponentModel;
using System.Windows;

namespace BrareTra.Common.WPF
{
    public class BaseWindow : Window
    {
        #region Constructor

        public BaseWindow()
        {
            Loaded += OnWindowLoaded;
            Closing += OnWindowClosing;
        }

        #endregion

        #region Modal window

        /// <summary>
        /// ShowDialog blocks until the window closes, and a null dialog result comes back as false.
        /// </summary>
        public bool ShowModalWindow<TViewModel, TWindow>(TViewModel viewModel, TWindow window)
            where TViewModel : BaseDialogViewModel
            where TWindow : BaseWindow
        {
            window.DataContext = viewModel;
            viewModel.Close += delegate { window.Close(); };
            return window.ShowDialog().GetValueOrDefault();
        }

        #endregion

        #region Events

        private void OnWindowClosing(object sender, CancelEventArgs args)
        {
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs args)
        {
        }

        #endregion
    }
}
