using System.Diagnostics;
using System.Reflection;
using System.Windows;
using BrareTra.RALNOTEC.DBConnectionWizard.Wizards;
using BrareTra.RALNOTEC.DBConnectionWizard.Views;
using BrareTra.Common.Engines;
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.DBConnectionWizard.Properties;

namespace BrareTra.RALNOTEC.DBConnectionWizard
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : BaseWindow
    {
        public MainWindow()
        {
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            string strVersion = fvi.FileVersion;
            Title = strVersion;
            #region DEBUG
#if (DEBUG)
            Title = "DEBUG " + Title;
#endif
            #endregion
            Startup.AssignCurrentWindow(this);
            InitializeComponent();
        }

        protected override void OnContentRendered(System.EventArgs e)
        {
            if (PA7Paths.InstallationComplete == true)
            {
                Startup.SelectUpgradeWizard();
            }
            else
            {
                Startup.StartFirstTimeInstallWizard();
            }
        }
    }
}
