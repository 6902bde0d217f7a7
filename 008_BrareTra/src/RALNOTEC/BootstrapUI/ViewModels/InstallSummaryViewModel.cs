/*
 * Builds the read-only list of actions the install will carry out, as localized lines taken from
 * the shared config. Refresh clears and refills InstallActivities in a fixed order: selected
 * features, the IIS line, the HTTP and SSL ports, then one database line. It must therefore run
 * after the earlier pages have written their choices.
 */
using System.Collections.ObjectModel;
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.Models;
using Resx = BrareTra.RALNOTEC.BootstrapUI.Resources.InstallSummary;

namespace BrareTra.RALNOTEC.BootstrapUI.ViewModels
{
    internal class InstallSummaryViewModel : BaseWizardViewModel
    {

        public InstallSummaryViewModel(InstallerConfig installConfig, IMessageBoxService messageBoxService)
            : base(installConfig, messageBoxService)
        {
            InstallActivities = new ObservableCollection<string>();
            NextLabel = BrareTra.RALNOTEC.BootstrapUI.Resources.Wizard.InstallButton;
            // Next is enabled at once and relabeled as the install button, since this page has no
            // input to check.
            CanMoveNext = true;
        }

        public override InstallWorkflowStep Step
        {
            get { return InstallWorkflowStep.InstallSummary; }
        }

        public string InstallingTo
        {
            // Read straight from the config, with no change notice of its own.
            get { return _installConfig.InstallFolder; }
        }

        public override void Refresh()    
        {
            // Clearing first keeps repeated Refresh calls from stacking duplicate lines.
            InstallActivities.Clear();

            // Example: Features of WebAdmin and Client yield the web admin line and the client
            // line carrying ClientUrl, but no web services line.
            if (_installConfig.Features.HasFlag(PAFeatureOptions.WebAdmin))
            {
                InstallActivities.Add(Resx.InstallWebAdmin);
            }
            if (_installConfig.Features.HasFlag(PAFeatureOptions.WebServices))
            {
                InstallActivities.Add(Resx.InstallWebServices);
            }
            if (_installConfig.Features.HasFlag(PAFeatureOptions.Client))
            {
                InstallActivities.Add(string.Format(Resx.InstallClientFormat, _installConfig.ClientUrl));
            }

            InstallActivities.Add(Resx.UseFullIIS);

            InstallActivities.Add(
                        string.Format(
                            Resx.IISPortsFormat,
                            _installConfig.IISOptions.HttpPort,
                            _installConfig.IISOptions.SSLPort)
                        );

            // Exactly one database line is added: install SQL Express, create a new database on an
            // existing server, or reuse an existing database.
            if (_installConfig.CreateDatabase)
            {
                if (_installConfig.InstallSqlExpress)
                {
                    InstallActivities.Add(Resx.InstallSQLExpress);
                }
                else
                {
                    // Create new database only
                    InstallActivities.Add(Resx.CreateNewDbOnExistingSQL);
                }
            }
            else
            {
                InstallActivities.Add(Resx.UseExistingDatabase);
            }
        }

        public ObservableCollection<string> InstallActivities { get; private set; }
    }
}
