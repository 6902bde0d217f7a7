/*
 * Lists what a modify run would change by comparing the newly chosen settings in the shared config
 * with the installed ones: features against InstalledFeatures, and ports against PreviousConfig.
 * Refresh rebuilds ModifyActivities from scratch. It enables Next and shows the usual instructions
 * only when at least one change was found. With no changes, Next is disabled and the instructions
 * say so.
 */
using System.Collections.ObjectModel;
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.Models;
using Resx = BrareTra.RALNOTEC.BootstrapUI.Resources.ModifyInstallSummary;

namespace BrareTra.RALNOTEC.BootstrapUI.ViewModels
{
    internal class ModifyInstallSummaryViewModel : BaseWizardViewModel
    {
        private string _instructions;

        public ModifyInstallSummaryViewModel(InstallerConfig installConfig, IMessageBoxService messageBoxService)
            : base(installConfig, messageBoxService)
        {
            ModifyActivities = new ObservableCollection<string>();
            NextLabel = BrareTra.RALNOTEC.BootstrapUI.Resources.Wizard.ModifyButton;
            CanMoveNext = true;
            // Set on the field directly, so no change notice is raised during construction.
            _instructions = Resx.Instructions;
        }

        public override InstallWorkflowStep Step
        {
            get { return InstallWorkflowStep.ModifyInstallSummary; }
        }

        public string Instructions
        {
            get { return _instructions; }
            set { ChangeNotifyProperty(ref _instructions, value); }
        }

        public override void Refresh()
        {
            ModifyActivities.Clear();

            // Refresh reads PreviousConfig.IISOptions, so it requires PreviousConfig to be set.
            var origConfig = _installConfig.PreviousConfig;
            AddFeatureChange(PAFeatureOptions.WebAdmin, Resx.WebAdminAdded, Resx.WebAdminRemoved);
            AddFeatureChange(PAFeatureOptions.WebServices, Resx.WebServicesAdded, Resx.WebServicesRemoved);
            // The added-client text is formatted here even when it ends up unused.
            AddFeatureChange(PAFeatureOptions.Client, string.Format(Resx.ClientAddedFormat, _installConfig.ClientUrl), Resx.ClientRemoved);

            // A port line is added if either port differs, and it shows both new values.
            if (
                _installConfig.IISOptions.SSLPort != origConfig.IISOptions.SSLPort ||
                _installConfig.IISOptions.HttpPort != origConfig.IISOptions.HttpPort
                )
            {
                ModifyActivities.Add(
                    string.Format(
                        BrareTra.RALNOTEC.BootstrapUI.Resources.InstallSummary.IISPortsFormat,
                        _installConfig.IISOptions.HttpPort,
                        _installConfig.IISOptions.SSLPort)
                    );
            }

            // Only a database the config asks to create counts as a change; without
            // CreateDatabase, no database line appears.
            if (_installConfig.CreateDatabase)
            {
                if (_installConfig.UseSqlExpress)
                {
                    ModifyActivities.Add(BrareTra.RALNOTEC.BootstrapUI.Resources.InstallSummary.InstallSQLExpress);
                }
                else
                {
                    // Create new database only
                    ModifyActivities.Add(BrareTra.RALNOTEC.BootstrapUI.Resources.InstallSummary.CreateNewDbOnExistingSQL);
                }
            }

            // Example: if features and ports match the installed ones and CreateDatabase is false,
            // the list is empty, so Next is disabled and the NoChanges text is shown.
            if (ModifyActivities.Count == 0)
            {
                CanMoveNext = false;
                Instructions = Resx.NoChanges;
            }
            else
            {
                CanMoveNext = true;
                Instructions = Resx.Instructions;
            }
        }

        public ObservableCollection<string> ModifyActivities { get; private set; }

        /// <summary>
        /// Adds a line only for a feature whose flag differs between Features and
        /// InstalledFeatures. Example: installed WebAdmin and WebServices, selected WebServices and
        /// Client: WebAdmin gives the removed text, Client gives the added text, and WebServices
        /// gives nothing.
        /// </summary>
        private void AddFeatureChange(PAFeatureOptions feature, string addedMesg, string removedMesg)
        {
            if (_installConfig.Features.HasFlag(feature) != _installConfig.InstalledFeatures.HasFlag(feature))
            {
                if (_installConfig.Features.HasFlag(feature))
                {
                    ModifyActivities.Add(addedMesg);
                }
                else
                {
                    ModifyActivities.Add(removedMesg);
                }
            }
        }
    }
}
