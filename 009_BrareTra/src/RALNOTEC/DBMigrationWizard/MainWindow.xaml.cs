using BrareTra.Common.WPF;

namespace BrareTra.RALNOTEC.DBMigrationWizard
{
    public partial class MainWindow : BaseWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
