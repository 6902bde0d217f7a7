/*
 * Lets install tools register the Windows service, which runs as NetworkService and starts
 * automatically.
 */
using System.ComponentModel;
using System.Configuration.Install;

namespace BrareTra.RALNOTEC.ReleaseService
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }
    }
}
