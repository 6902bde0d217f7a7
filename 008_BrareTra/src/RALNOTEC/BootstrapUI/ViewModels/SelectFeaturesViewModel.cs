/*
 * Lets the user choose features as flags, one toggle at a time. The Features setter flips the flag
 * it is given rather than storing the value. It also forces WebServices on while WebAdmin is
 * selected, and clears CreateDatabase when WebAdmin is off. Refresh loads the selection from the
 * config, and Validate writes it back.
 */
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.Models;

namespace BrareTra.RALNOTEC.BootstrapUI.ViewModels
{
    internal class SelectFeaturesViewModel : BaseWizardViewModel
    {
        private PAFeatureOptions _features;

        public SelectFeaturesViewModel(InstallerConfig installConfig, IMessageBoxService messageBoxService) 
            : base(installConfig, messageBoxService)
        {
            // Previous is offered only on a fresh install, when there is no PreviousConfig.
            CanMovePrevious = installConfig.PreviousConfig == null;
            ShowPrevious = CanMovePrevious;
            
        }

        public override InstallWorkflowStep Step
        {
            get { return InstallWorkflowStep.SelectFeatures; }
        }

        public PAFeatureOptions Features
        {
            get { return _features; }
            set
            {
                var origFeatures = _features;
                // HasFlag needs every bit of value set, so a multi-flag value is removed only when
                // all of it is already selected. Example: with Client selected and value WebAdmin,
                // WebAdmin is added, then WebServices joins, giving Client, WebAdmin and
                // WebServices.
                if (_features.HasFlag(value))
                {
                    _features &= ~value;
                }
                else
                {
                    _features |= value;
                }

                if (_features.HasFlag(PAFeatureOptions.WebAdmin))
                { 
                    _features |= PAFeatureOptions.WebServices;
                }
                else
                {
                    _installConfig.CreateDatabase = false;
                }

                // Raised only when the stored set changed. Because the stored set can differ from
                // the value the binding passed, the notice lets bound controls resync.
                if (_features != origFeatures) OnPropertyChanged("Features", true);
                if (origFeatures.HasFlag(PAFeatureOptions.WebAdmin) != _features.HasFlag(PAFeatureOptions.WebAdmin))
                {
                    OnPropertyChanged("WebServicesOptional", true);
                }
                // On a fresh install, Next needs at least one feature; on a modify run, an empty
                // selection is allowed.
                CanMoveNext = _features != 0 || _installConfig.PreviousConfig != null;
            }
        }

        public bool WebAdminSupported
        {
            get { return _installConfig.OSHomeVersion == false && _installConfig.WebDAVInstalled == false; }
        }

        public bool WebServicesOptional
        {
            // WebServices can be toggled only while WebAdmin is off, since selecting WebAdmin
            // forces it on. It is never optional on home editions or when WebDAV is installed.
            get { return !Features.HasFlag(PAFeatureOptions.WebAdmin) && _installConfig.OSHomeVersion == false && _installConfig.WebDAVInstalled == false; }
        }

        public override bool Validate()
        {
            // Move Selected features to install config
            _installConfig.Features = Features;
            return true;
        }

        private void InitFeatures(PAFeatureOptions features)
        {
            // Don't allow more than client on home editions of software
            if (_installConfig.OSHomeVersion || _installConfig.WebDAVInstalled) features = PAFeatureOptions.Client;
            
            // Sets the field directly, bypassing the toggling setter, and raises notifications
            // for Features and WebServicesOptional.
            ChangeNotifyProperty(ref _features, features, propertyName: "Features");
            OnPropertyChanged("WebServicesOptional", true);
            // Same Next rule as the setter, recomputed because the whole selection was replaced.
            CanMoveNext = _features != 0 || _installConfig.PreviousConfig != null;
        }

        public override void Refresh()
        {
            InitFeatures(_installConfig.Features);
        }
    }
}
