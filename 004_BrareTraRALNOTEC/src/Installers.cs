namespace BrareTra.RALNOTEC
{
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.ServiceProcess;

    using BrareTra.RALNOTEC.Tasks;

    /// <summary>
    /// The installers.
    /// </summary>
    [RunInstaller(true)]
    public class Installers : Installer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Installers"/> class.
        /// </summary>
        public Installers()
        {
            // Service installation settings are supplied by the shared helper, so this installer
            // stays the same for every service that uses it.
            PATaskRunSvcHelper.SetupService(this);
        }
    }
}
