/*
 * Window base class that forwards its Loaded and Closing events to the view model held in
 * DataContext, and shows view models as modal dialogs.
 */
using System;
using System.Windows;

namespace BrareTra.Common.WPF
{
    public class BaseWindow : Window
    {
        public BaseWindow()
        {
            Loaded += WindowLoaded;
            Closing += WindowClosing;
        }

        public bool ShowModalWindow<V, W>(V viewModel, W window) where V : BaseDialogViewModel where W : BaseWindow
        {
            window.DataContext = viewModel;
            // Setting DialogResult closes the dialog, so a view model that calls OnRequestClose
            // makes ShowDialog return true.
            EventHandler closer = (_, __) => window.DialogResult = true;
            viewModel.RequestClose += closer;
            return (bool)window.ShowDialog();
        }

        /// <summary>
        /// DataContext must implement IViewModelWindowsEventHandler by the time Loaded fires, or
        /// the cast or the call throws.
        /// </summary>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            ((IViewModelWindowsEventHandler)DataContext).HandleWindowLoaded();
        }

        private void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A false answer from the view model keeps the window open.
            e.Cancel = !((IViewModelWindowsEventHandler)DataContext).HandleWindowClosing();
        }
    }
}
