/*
 * Drives the WiX bootstrapper UI. Run hooks satellite-assembly resolution, subscribes the
 * detection handlers, starts engine detection, then blocks in a WPF dispatcher loop. While
 * detection runs, the handlers record related bundles, installed packages and MSI features into
 * `_installConfig`, `_installedFeatures` and engine variables. DoDetectComplete unsubscribes them,
 * reads the remaining engine variables and command-line switches, then calls RunStrategy.
 * RunStrategy picks a strategy from the launch action, the upgrade or downgrade flags and the
 * embedded device versions, and starts it. When the dispatcher loop ends, Run cleans up the
 * strategy and quits the engine.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using Microsoft.Win32;
using BrareTra.RALNOTEC.BootstrapUI.Models;
using BrareTra.RALNOTEC.BootstrapUI.Strategies;
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Windows.Threading;

namespace BrareTra.RALNOTEC.BootstrapUI
{
    /// <summary>
    /// Burn engine callbacks and the UI share one instance, so the detection handlers and
    /// RunStrategy communicate only through the fields below.
    /// </summary>
    public class InfiniteBootstrap : BootstrapperApplication
    {
        /// <summary>
        /// The strategy chosen by RunStrategy. It stays null until detection completes, so cleanup
        /// in Run is skipped if detection never finished.
        /// </summary>
        private BaseStrategy _strategy = null;
        /// <summary>
        /// Set by DoDetectRelatedBundle when any related bundle reports a downgrade; checked after
        /// uninstall and before upgrade.
        /// </summary>
        private bool _isDowngrade = false;
        /// <summary>
        /// Set for any related bundle whose operation is not a downgrade; DoDetectRelatedMsiPackage
        /// only acts once it is true.
        /// </summary>
        private bool _isUpgrade = false;
        private InstallerConfig _installConfig;
        /// <summary>
        /// Features found on the machine, accumulated with bitwise OR; they become the config's
        /// features only when the bundle is already installed.
        /// </summary>
        private PAFeatureOptions _installedFeatures;

        /// <summary>
        /// Captured on the thread that runs Run, so other code can marshal work onto the loop
        /// started by Dispatcher.Run.
        /// </summary>
        public static Dispatcher BootstrapperDispatcher { get; private set; }

        /// <summary>
        /// Keyed by culture with underscores, such as "de_DE"; static because ResolveHandler is a
        /// static AppDomain event handler.
        /// </summary>
        private static ConcurrentDictionary<string, Assembly> _resourceAssemblies = new ConcurrentDictionary<string, Assembly>();

        protected override void Run()
        {
            // Language is set before anything else so that the first resource lookups use the
            // chosen UI culture.
            SetLanguage();
            AppDomain.CurrentDomain.AssemblyResolve += ResolveHandler;

            Engine.Log(LogLevel.Verbose, "Launching Worflow Bootstrap UX");
            try
            {
                // Must be captured before Dispatcher.Run, which starts the loop on this same
                // thread.
                BootstrapperDispatcher = Dispatcher.CurrentDispatcher;

                //Set defaults
                _installedFeatures = PAFeatureOptions.None;
                _installConfig = new InstallerConfig();

                //Bind events for determining installed applications and resolving embedded payloads
                DetectPackageComplete += DoDetectPackageComplete;
                DetectRelatedBundle += DoDetectRelatedBundle;
                DetectRelatedMsiPackage += DoDetectRelatedMsiPackage;
                DetectMsiFeature += DoDetectMsiFeature;
                DetectComplete += DoDetectComplete;
                ResolveSource += DoResolveSource;

                // Saved options are discarded on a fresh launch but kept when resuming after a
                // reboot, so RestoreOptions can reload them in RunStrategy.
                if (Command.Resume != ResumeType.Reboot)
                {
                    _installConfig.DeleteOptions();
                }

                // Detection completes through the handlers bound above, ending in
                // DoDetectComplete, which starts the strategy.
                Engine.Detect();

                // Blocks until the dispatcher is shut down; only then does the cleanup below run.
                System.Windows.Threading.Dispatcher.Run();
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, so the strategy cleanup and Engine.Quit still run
                // afterwards.
                Engine.Log(LogLevel.Verbose, "InfiniteBootstrap exception: ");
                Engine.Log(LogLevel.Verbose, ex.Message);
                Engine.Log(LogLevel.Verbose, ex.StackTrace);
            }

            if (_strategy != null)
            {
                _strategy.Cleanup();
                _strategy = null; ;
            }

            // Passes 0 whatever the outcome of the strategy or of any logged exception.
            Engine.Quit(0);
        }

        private void RunStrategy()
        {
            // A pending reboot takes priority over every other choice. Uninstall is then tested
            // before downgrade, and downgrade before upgrade.
            if (Command.Resume != ResumeType.RebootPending)
            {
                if (Command.Action == LaunchAction.Uninstall)
                {
                    _strategy = new UninstallStrategy();
                }
                else if (_isDowngrade)
                {
                    _strategy = new DowngradeStrategy();
                }
                else if (_isUpgrade)
                {
                    _strategy = new UpgradeStrategy();
                }
                else
                {
                    _strategy = new InstallStrategy();
                    if (Command.Resume == ResumeType.Reboot)
                    {
                        // Reloads the options that Run kept when resuming after a reboot.
                        _installConfig.RestoreOptions();
                    }
                }
            }
            else
            {
                _strategy = new RebootPendingStrategy();
            }

            // True when any of the four embedded device versions is below 8.0. This check and the
            // one below can replace whichever strategy was picked above, including the uninstall
            // strategy. For example, a device at 7.5 with a workflow at 8.0.5 ends in
            // ConflictStrategy.
            if ((_installConfig.PASharpVersion != null && _installConfig.PASharpVersion < new Version("8.0")) || (_installConfig.PAHPVersion != null && _installConfig.PAHPVersion < new Version("8.0")) || (_installConfig.PAKMVersion != null && _installConfig.PAKMVersion < new Version("8.0")) || (_installConfig.PAXeroxVersion != null && _installConfig.PAXeroxVersion < new Version("8.0")))
            {
                //detected old embedded device version
                Engine.Log(LogLevel.Verbose, "Install strategy. Detected Embedded 7.x");
                // Conflict when the workflow version lies in [8.0, 8.1.1) or when any device is
                // already at 8.0 or above. A workflow at exactly 8.1.1 does not conflict.
                if ((_installConfig.PAWorkflowVersion != null && (_installConfig.PAWorkflowVersion >= new Version("8.0") && _installConfig.PAWorkflowVersion < new Version("8.1.1"))) ||
                    (_installConfig.PASharpVersion != null && _installConfig.PASharpVersion >= new Version("8.0")) || (_installConfig.PAHPVersion != null && _installConfig.PAHPVersion >= new Version("8.0")) || (_installConfig.PAKMVersion != null && _installConfig.PAKMVersion >= new Version("8.0")) || (_installConfig.PAXeroxVersion != null && _installConfig.PAXeroxVersion >= new Version("8.0")))
                {
                    //already have wrong version of website or new embedded web service installed, Conflict
                    Engine.Log(LogLevel.Verbose, string.Format("Install strategy. Detected Conflict website PAWorkflowVersion={0}, PASharpVersion={1}, PAHPVersion={2}, PAKMVersion={3}, PAXeroxVersion={4}", _installConfig.PAWorkflowVersion, _installConfig.PASharpVersion, _installConfig.PAHPVersion, _installConfig.PAKMVersion, _installConfig.PAXeroxVersion));
                    _strategy = new ConflictStrategy();
                }
                else if (_installConfig.PAWorkflowVersion == null)
                {
                    // With an old device and no workflow detected, the engine variable is set here
                    // for the chosen strategy and the packages to read.
                    Engine.StringVariables["IISWebAppName"] = "BrareTra Infinite";
                }
            }
            else if ((_installConfig.PASharpVersion != null && _installConfig.PASharpVersion >= new Version("8.0")) ||
                (_installConfig.PAHPVersion != null && _installConfig.PAHPVersion >= new Version("8.0")) || (_installConfig.PAKMVersion != null && _installConfig.PAKMVersion >= new Version("8.0")) || (_installConfig.PAXeroxVersion != null && _installConfig.PAXeroxVersion >= new Version("8.0")))
            {
                // Reached only when no device is below 8.0 and at least one is at 8.0 or above.
                Engine.Log(LogLevel.Verbose, "Install strategy. Detected Embedded 8.x");
                //detected new embedded device version
                if ((_installConfig.PAWorkflowVersion != null && (_installConfig.PAWorkflowVersion < new Version("8.0") && _installConfig.PAWorkflowVersion > new Version("2.0"))) ||
                    (_installConfig.PASharpVersion != null && _installConfig.PASharpVersion < new Version("8.0")) || (_installConfig.PAHPVersion != null && _installConfig.PAHPVersion < new Version("8.0")) || (_installConfig.PAKMVersion != null && _installConfig.PAKMVersion < new Version("8.0")) || (_installConfig.PAXeroxVersion != null && _installConfig.PAXeroxVersion < new Version("8.0")))
                {   //conflicting website PAWorkflow 7.1.4+ or website already installed with embedded non 8.x device web service installed
                    // For example, a workflow at 7.2 lies inside (2.0, 8.0) and leads to
                    // ConflictStrategy.
                    Engine.Log(LogLevel.Verbose, string.Format("Install strategy. Detected Conflict website PAWorkflowVersion={0}, PASharpVersion={1}, PAHPVersion={2}, PAKMVersion={3}, PAXeroxVersion={4}", _installConfig.PAWorkflowVersion, _installConfig.PASharpVersion, _installConfig.PAHPVersion, _installConfig.PAKMVersion, _installConfig.PAXeroxVersion));
                    _strategy = new ConflictStrategy();
                }
            }

            // Initialize must come before Run so that the strategy has the bootstrapper and the
            // config.
            _strategy.Initialize(this, _installConfig);
            _strategy.Run();
        }

        #region Detection Handlers

        //Called for each bundle related to our payload
        private void DoDetectRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
        {
            // Any operation other than Downgrade counts as an upgrade. If several related bundles
            // are reported, the last non-downgrade version is kept.
            if (e.Operation == RelatedOperation.Downgrade)
            {
                _isDowngrade = true;
            }
            else
            {
                _isUpgrade = true;
                _installConfig.PAWorkflowVersion = e.Version;
            }
        }

        //foreach payload which is detected as installed this is called
        private void DoDetectPackageComplete(object sender, DetectPackageCompleteEventArgs e)
        {
            // Present packages both set the engine variable and, for the client only, add to
            // `_installedFeatures`. Web features come from DoDetectMsiFeature instead.
            if (e.PackageId == "WebInstaller" && e.State == PackageState.Present)
            {
                Engine.NumericVariables["PAInstallWeb"] = 1;
            }
            else if (e.PackageId == "ClientInstaller" && e.State == PackageState.Present)
            {
                _installedFeatures |= PAFeatureOptions.Client;
                Engine.NumericVariables["PAInstallClient"] = 1;
            }
        }

        //foreach related msi bundle DoDetectRelatedMsiPackage called for each product which could be an upgrde
        private void DoDetectRelatedMsiPackage(object sender, DetectRelatedMsiPackageEventArgs e)
        {
            // Does nothing unless a related bundle has already set `_isUpgrade` when this event
            // fires.
            if (_isUpgrade)
            {
                if (e.PackageId == "WebInstaller")
                {
                    Engine.NumericVariables["PAInstallWeb"] = 1;
                }
                else if (e.PackageId == "ClientInstaller" && e.Version.Major >= 7)
                {
                    Engine.NumericVariables["PAInstallClient"] = 1;
                }
            }
        }

        /// <summary>
        /// Maps locally installed features of the web package to feature flags. Other features and
        /// states are ignored.
        /// </summary>
        private void DoDetectMsiFeature(object sender, DetectMsiFeatureEventArgs e)
        {
            if (e.PackageId == "WebInstaller" && e.State == FeatureState.Local)
            {
                if (e.FeatureId == "Web")
                {
                    _installedFeatures |= PAFeatureOptions.WebAdmin;
                }
                else if (e.FeatureId == "WebApi")
                {
                    _installedFeatures |= PAFeatureOptions.WebServices;
                }
            }
        }

        //All detection has been completed
        private void DoDetectComplete(object sender, DetectCompleteEventArgs e)
        {
            // ResolveSource stays bound because payloads are still resolved after detection.
            DetectPackageComplete -= DoDetectPackageComplete;
            DetectRelatedBundle -= DoDetectRelatedBundle;
            DetectMsiFeature -= DoDetectMsiFeature;
            DetectComplete -= DoDetectComplete;
            DetectRelatedMsiPackage -= DoDetectRelatedMsiPackage;

            // Default install folder, replaced when an existing install directory is known.
            _installConfig.InstallFolder = Path.Combine(Engine.StringVariables["ProgramFilesFolder"], _installConfig.DefaultProductFolder);

            if (Engine.StringVariables.Contains("PAExistingInstallDir"))
            {
                _installConfig.InstallFolder = Engine.StringVariables["PAExistingInstallDir"];
            }

            if (Engine.StringVariables.Contains("PAClientUrl"))
            {
                _installConfig.ClientUrl = Engine.StringVariables["PAClientUrl"];
            }

            if (Engine.NumericVariables.Contains("SqlInstanceFound"))
            {
                _installConfig.SqlExpressInstalled = Engine.NumericVariables["SqlInstanceFound"] == 1;
            }

            if (Engine.NumericVariables.Contains("LanraRixHttpPort"))
            {
                _installConfig.ExistingWebInstall = true;
                // The cast keeps only the low 16 bits of the engine's numeric value. Either port
                // variable marks an existing web install.
                _installConfig.IISOptions.HttpPort = (ushort)Engine.NumericVariables["LanraRixHttpPort"];
            }

            if (Engine.NumericVariables.Contains("LanraRixSslPort"))
            {
                _installConfig.ExistingWebInstall = true;
                _installConfig.IISOptions.SSLPort = (ushort)Engine.NumericVariables["LanraRixSslPort"];
            }

            if (Engine.NumericVariables.Contains("IISInstalled"))
            {
                _installConfig.IISOptions.IISInstalled = Engine.NumericVariables["IISInstalled"] == 1;
            }

            //Home versions of Windows don't ship with IIS
            //PersonalSuite == 512
            if (Engine.NumericVariables["NTSuitePersonal"] != 0)
            {
                Engine.Log(LogLevel.Verbose, "Home OS detected, Client only install.");
                _installConfig.OSHomeVersion = true;
                // Both this check and the WebDAV check force a client-only install.
                _installConfig.Features = PAFeatureOptions.Client;
            }

            if (Engine.NumericVariables.Contains("WebDAVInstalled") && Engine.NumericVariables["WebDAVInstalled"] != 0)
            {
                Engine.Log(LogLevel.Verbose, "WebDAV detected, Client only install.");
                _installConfig.WebDAVInstalled = true;
                _installConfig.Features = PAFeatureOptions.Client;
            }

            // Runs after the Home and WebDAV checks, so on an already installed bundle the
            // detected features replace the client-only choice. PreviousConfig is snapshotted
            // here, before the device versions below are filled in.
            if (Engine.NumericVariables["WixBundleInstalled"] == 1)
            {
                _installConfig.Features = _installedFeatures;
                _installConfig.PreviousConfig = _installConfig.Copy();
            }

            // A version of 1.0 or lower counts as absent and leaves the property unset. The same
            // rule applies to the other three devices.
            if (Engine.VersionVariables.Contains("PASharpVersion") && Engine.VersionVariables["PASharpVersion"] > new Version("1.0"))
            {
                _installConfig.PASharpVersion = Engine.VersionVariables["PASharpVersion"];
                Engine.Log(LogLevel.Verbose, "look up PA Sharp Version:" + _installConfig.PASharpVersion);
            }
            else
            {
                Engine.Log(LogLevel.Verbose, "PA Sharp version does not exist.");
            }
            if (Engine.VersionVariables.Contains("PAHPVersion") && Engine.VersionVariables["PAHPVersion"] > new Version("1.0"))
            {
                _installConfig.PAHPVersion = Engine.VersionVariables["PAHPVersion"];
                Engine.Log(LogLevel.Verbose, "look up PA HP Version:" + _installConfig.PAHPVersion);
            }
            else
            {
                Engine.Log(LogLevel.Verbose, "PA HP version does not exist.");
            }

            if (Engine.VersionVariables.Contains("PAKMVersion") && Engine.VersionVariables["PAKMVersion"] > new Version("1.0"))
            {
                _installConfig.PAKMVersion = Engine.VersionVariables["PAKMVersion"];
                Engine.Log(LogLevel.Verbose, "look up PA Konica Minota Version:" + _installConfig.PAKMVersion);
            }
            else
            {
                Engine.Log(LogLevel.Verbose, "PA KM version does not exist.");
            }

            if (Engine.VersionVariables.Contains("PAXeroxVersion") && Engine.VersionVariables["PAXeroxVersion"] > new Version("1.0"))
            {
                _installConfig.PAXeroxVersion = Engine.VersionVariables["PAXeroxVersion"];
                Engine.Log(LogLevel.Verbose, "look up PA Xerox Version:" + _installConfig.PAXeroxVersion);
            }
            else
            {
                Engine.Log(LogLevel.Verbose, "PA Xerox version does not exist.");
            }

            // If both switches are given, the later one wins. "/showsql" sets "/QS" and
            // "/showsqlfull" sets a single space.
            foreach (string commandArg in Command.GetCommandLineArgs())
            {
                if (commandArg == "/showsql")
                {
                    Engine.StringVariables["SqlQuietMode"] = "/QS";
                }
                else if (commandArg == "/showsqlfull")
                {
                    Engine.StringVariables["SqlQuietMode"] = " ";
                }
            }

            RunStrategy();
        }

        //Custom source resolver so we can grab embedded EXE's
        private void DoResolveSource(object sender, ResolveSourceEventArgs e)
        {
            Engine.Log(LogLevel.Verbose, $"Resolving payload: {e.PayloadId}, package/container id: {e.PackageOrContainerId}");

            // Only the attached container is redirected; other payloads keep the engine's default
            // result.
            if (e.PackageOrContainerId == "WixAttachedContainer")
            {
                //We are resolving a request to extract embedded EXE's
                string exeExtractionPath = Engine.StringVariables["WixBundleOriginalSource"];
                Engine.Log(LogLevel.Verbose, $"Setting local source for installer to: {exeExtractionPath}");
                // Points the engine at the bundle's original source path, and Retry makes it
                // attempt acquisition again from there.
                Engine.SetLocalSource(e.PackageOrContainerId, e.PayloadId, exeExtractionPath);
                e.Result = Result.Retry;
            }
        }
        #endregion

        private void SetLanguage()
        {
            // The command-line /lang switch is used only when the helper reports that it did not
            // set a language.
            if (!Common.LangHelper.SetLanguage())
            {
                SetLangFromCommandLine();
            }
        }

        private void SetLangFromCommandLine()
        {
            string[] commandParams = Command.GetCommandLineArgs();
            for (int i = 0; i < commandParams.Length; i++)
            {
                // Every "/lang" is processed, so the last valid one wins. A trailing "/lang" with
                // no value is ignored.
                if (commandParams[i] == "/lang")
                {
                    //Allow override of install language - allows testing/deployment over ambiguous language
                    try
                    {
                        if (i + 1 < commandParams.Length)
                        {
                            //user has supplied the language
                            string forcedLanguage = commandParams[i + 1];
                            // An unknown culture name throws here, before the registry write, and
                            // the catch below swallows it.
                            CultureInfo.DefaultThreadCurrentUICulture = new System.Globalization.CultureInfo(forcedLanguage);

                            RegistryKey prodReg = Registry.CurrentUser.CreateSubKey("Software\\BrareTra Infinite");
                            if (prodReg != null)
                            {
                                // Stores the forced culture under the current user's key so it can
                                // be read on later runs.
                                prodReg.SetValue("ForceLanguage", forcedLanguage);
                                prodReg.Close();
                            }
                        }
                    }
                    catch
                    {
                        /* fails safe */
                    }
                }
            }
        }

        /// <summary>
        /// Handles only non-English satellite resource requests for this assembly and returns null
        /// for everything else, so the runtime's normal failure applies.
        /// </summary>
        private static Assembly ResolveHandler(object source, ResolveEventArgs e)
        {
            Assembly resourceAssembly = null;
            string parentAssemblyName = Assembly.GetExecutingAssembly().GetName().Name;

            AssemblyName resName = new AssemblyName(e.Name);
            if (!string.IsNullOrEmpty(resName.CultureName))
            {
                if (!resName.CultureName.StartsWith("en") && resName.Name.EndsWith(".resources") && resName.Name.StartsWith(parentAssemblyName))
                {
                    //this is a language resource load stored assembly if available or convert and load assembly from embedded resource
                    string culture = resName.CultureName.Replace('-', '_');

                    // Only successful loads are cached, so a missing resource is looked up again
                    // on the next request.
                    if (!_resourceAssemblies.TryGetValue(culture, out resourceAssembly))
                    {
                        string resourceName = $"BrareTra.RALNOTEC.BootstrapUI.Resources.{culture}.ixdania.resources.dll";
                        try
                        {
                            using (Stream assemblyStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                            {
                                if (assemblyStream != null)
                                {
                                    byte[] data = new byte[assemblyStream.Length];
                                    assemblyStream.Read(data, 0, data.Length);
                                    // Loads the satellite assembly from the bytes of the embedded
                                    // resource, since no file exists on disk.
                                    resourceAssembly = Assembly.Load(data);
                                    _resourceAssemblies[culture] = resourceAssembly;
                                }
                            }
                        }
                        catch
                        {
                            /* catch load exceptions and return no resources assembly */
                        }
                    }
                }
            }

            return resourceAssembly;
        }
    }
}
