/*
 * Reports a conflict between installed products and then stops the bootstrapper. It uses the
 * versions in InstallerConfig to choose a localized format string. It fills {0} and {1} with two
 * "vMajor.Minor.Build" strings. When PAWorkflowVersion is above 2.0, these are that version and
 * the first app version found; otherwise they are the first app version found and a later one. The
 * message is shown whatever the display mode, and shutdown follows.
 */
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.ViewModels;
using BrareTra.RALNOTEC.BootstrapUI.Views;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Windows;
using System.Windows.Threading;

namespace BrareTra.RALNOTEC.BootstrapUI.Strategies
{
    class ConflictStrategy : BaseStrategy
    {
        public override void Run()
        {
            string installedVersion = "";
            string currentVersion = "";
            string messageLocaleFile = "";

            // The comparison is strict, so a version of exactly 2.0, or a null one, takes the else
            // branch.
            if (_installConfig.PAWorkflowVersion != null
                && _installConfig.PAWorkflowVersion > new Version("2.0"))
            {
                // Vintage 2x
                if (_installConfig.PAWorkflowVersion < new Version("8.0"))
                {
                    // Vintage Product UM Installed
                    messageLocaleFile = Resources.Upgrade.UM_EmbeddedConflictMessage;
                }
                else
                {
                    // Vintage Product Advanced Installed
                    messageLocaleFile = Resources.Upgrade.Workflow_EmbeddedConflictMessage;
                }

                installedVersion = String.Format("v{0}.{1}.{2}", _installConfig.PAWorkflowVersion.Major, _installConfig.PAWorkflowVersion.Minor, _installConfig.PAWorkflowVersion.Build);
                Version appVersion = null;

                // Takes the first non-null app version in the order HP, KM, Sharp, Xerox.
                if(_installConfig.PAHPVersion != null)
                {
                    appVersion = _installConfig.PAHPVersion;
                }
                else if(_installConfig.PAKMVersion != null)
                {
                    appVersion = _installConfig.PAKMVersion;
                }
                else if(_installConfig.PASharpVersion != null)
                {
                    appVersion = _installConfig.PASharpVersion;
                }
                else if(_installConfig.PAXeroxVersion != null)
                {
                    appVersion = _installConfig.PAXeroxVersion;
                }

                // If no app version is set, the null-conditional parts format as empty and the
                // result is "v..".
                currentVersion = String.Format("v{0}.{1}.{2}", appVersion?.Major, appVersion?.Minor, appVersion?.Build);
            }
            else
            {
                Version hp = null;
                Version other = null;

                // hp ends as the first non-null version in the order HP, KM, Sharp, Xerox, and
                // other ends as the last non-null one after it. For example, with HP and Sharp
                // set, hp is HP and other is Sharp; with HP, KM and Xerox set, other is Xerox.
                // With only one set, other stays null and prints as "v..".
                if (_installConfig.PAHPVersion != null)
                {
                    hp = _installConfig.PAHPVersion;
                }
                if (_installConfig.PAKMVersion != null)
                {
                    if (hp == null)
                        hp = _installConfig.PAKMVersion;
                    else
                        other = _installConfig.PAKMVersion;
                }
                if (_installConfig.PASharpVersion != null)
                {
                    if (hp == null)
                        hp = _installConfig.PASharpVersion;
                    else
                        other = _installConfig.PASharpVersion;
                }
                if (_installConfig.PAXeroxVersion != null)
                {
                    if (hp == null)
                        hp = _installConfig.PAXeroxVersion;
                    else
                        other = _installConfig.PAXeroxVersion;
                }

                messageLocaleFile = Resources.Upgrade.EmbeddedConflictMessage;

                installedVersion = String.Format("v{0}.{1}.{2}", hp?.Major, hp?.Minor, hp?.Build);
                currentVersion = String.Format("v{0}.{1}.{2}", other?.Major, other?.Minor, other?.Build);
            }

            // Shown with the default OK button, and shutdown follows whatever the result.
            ShowMessage(String.Format(messageLocaleFile, installedVersion, currentVersion));
            InfiniteBootstrap.BootstrapperDispatcher.InvokeShutdown();
        }
    }
}
