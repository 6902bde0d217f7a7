using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using BrareTra.RALNOTEC.BootstrapUI;

// Tells the Burn host which class is the bootstrapper application.
[assembly: BootstrapperApplication(typeof(InfiniteBootstrap))]

// The tests drive the install workflow through its internal view models.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BrareTra.Tests")]
