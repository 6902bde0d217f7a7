using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using BrareTra.RALNOTEC.BootstrapUI;

// Tells the Burn host which class is the bootstrapper application.
[assembly: BootstrapperApplication(typeof(InfiniteBootstrap))]
