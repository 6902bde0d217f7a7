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
            // Loads the XAML-defined layout; named elements stay null until this call has run.
            InitializeComponent();
        }
    }
}
