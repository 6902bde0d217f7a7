/*
 * Code-behind for the uninstall confirmation view; it only loads the control's XAML through
 * InitializeComponent.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Windows;
using System.Windows.Controls;


namespace BrareTra.RALNOTEC.BootstrapUI.Views
{
    /// <summary>
    /// Interaction logic for ConfirmUninstall.xaml
    /// </summary>
    public partial class ConfirmUninstall : UserControl
    {
        public ConfirmUninstall()
        {
            InitializeComponent();
        }
    }
}
