/*
 * Code-behind for the uninstall window; it only loads the XAML layout into this BaseWindow
 * subclass.
 */
using System.Windows;
using System.Windows.Controls;
using BrareTra.Common.WPF;

namespace BrareTra.RALNOTEC.BootstrapUI.Views
{
    /// <summary>
    /// Interaction logic for UninstallWindow.xaml
    /// </summary>
    public partial class UninstallWindow : BaseWindow
    {
        public UninstallWindow()
        {
            InitializeComponent();
        }
    }
}
