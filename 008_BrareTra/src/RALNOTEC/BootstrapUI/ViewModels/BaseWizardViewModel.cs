/*
 * Base class for the installer wizard's page view models. It holds the state of the Next, Previous
 * and Exit buttons (label, enabled flag and visibility), the InstallerConfig it is given, and a
 * message-box service. Each page names itself through Step, reloads from the config in Refresh,
 * and checks its input in Validate. The derived pages here also use Validate to copy accepted
 * input into the config. Every setter goes through ChangeNotifyProperty, so bound controls follow
 * the flags.
 */
using System.Windows;
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.Models;

namespace BrareTra.RALNOTEC.BootstrapUI.ViewModels
{
    internal abstract class BaseWizardViewModel : BaseViewModel
    {
        private string _nextLabel;
        private string _previousLabel;
        private string _exitLabel;
        private bool _canMoveNext;
        private bool _canMovePrevious;
        private bool _canExit;
        private bool _isBusy;
        /// <summary>
        /// The config this page reads and writes. Values a page writes here are visible to any
        /// other page that holds the same instance.
        /// </summary>
        protected InstallerConfig _installConfig;
        IMessageBoxService _messageBoxService;

        /// <summary>
        /// Defaults: Previous and Exit are enabled, and Next stays disabled until the derived page
        /// decides its input allows moving on.
        /// </summary>
        public BaseWizardViewModel(InstallerConfig installConfig, IMessageBoxService messageBoxService)
        {
            NextLabel = BrareTra.RALNOTEC.BootstrapUI.Resources.Wizard.NextButton;
            PreviousLabel = BrareTra.RALNOTEC.BootstrapUI.Resources.Wizard.PrevButton;
            ExitLabel = BrareTra.RALNOTEC.BootstrapUI.Resources.Wizard.ExitButton;
            _installConfig = installConfig;
            _messageBoxService = messageBoxService;
            CanMovePrevious = true;
            CanExit = true;
            CanMoveNext = false;
        }

        public abstract InstallWorkflowStep Step { get; }
        public InstallWorkflowStep PreviousStep { get; set; }

        /// <summary>
        /// Does nothing by default. Pages that show data derived from the config override it to
        /// rebuild that data.
        /// </summary>
        public virtual void Refresh()
        {
            
        }

        /// <summary>
        /// All three buttons start visible; a page hides one by setting the matching Show property.
        /// </summary>
        private bool _showExit = true;
        private bool _showNext = true;
        private bool _showPrevious = true;

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (_isBusy != value)
                {
                    // NotBusy is computed from IsBusy and has no setter, so its change notice is
                    // raised here by hand, and only when the value actually changes.
                    ChangeNotifyProperty(ref _isBusy, value);
                    OnPropertyChanged("NotBusy", markDirty: false);
                }
            }
        }

        public bool NotBusy
        {
            get
            {
                return !IsBusy;
            }
        }

        public string NextLabel
        {
            get { return _nextLabel; }
            protected set { ChangeNotifyProperty(ref _nextLabel, value); }
        }

        public bool CanMoveNext
        {
            get { return _canMoveNext; }
            protected set { ChangeNotifyProperty(ref _canMoveNext, value); }
        }

        public string PreviousLabel
        {
            get { return _previousLabel; }
            set { ChangeNotifyProperty(ref _previousLabel, value); }
        }

        public bool CanMovePrevious
        {
            get { return _canMovePrevious; }
            protected set { ChangeNotifyProperty(ref _canMovePrevious, value); }
        }

        public bool CanExit
        {
            get { return _canExit; }
            protected set { ChangeNotifyProperty(ref _canExit, value); }
        }

        public string ExitLabel
        {
            get { return _exitLabel; }
            protected set { ChangeNotifyProperty(ref _exitLabel, value); }
        }

        public bool ShowExit
        {
            get { return _showExit; }
            protected set { ChangeNotifyProperty(ref _showExit, value); }
        }

        public bool ShowNext
        {
            get { return _showNext; }
            protected set { ChangeNotifyProperty(ref _showNext, value); }
        }

        public bool ShowPrevious
        {
            get { return _showPrevious; }
            protected set { ChangeNotifyProperty(ref _showPrevious, value); }
        }

        /// <summary>
        /// Returns true unless overridden; a false result means the page rejected its input.
        /// </summary>
        public virtual bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Pages report problems through the injected service rather than calling MessageBox
        /// themselves.
        /// </summary>
        protected MessageBoxResult ShowMessage(string message, MessageBoxButton buttons = MessageBoxButton.OK)
        {
            return _messageBoxService.ShowMessage(message, buttons);
        }
    }
}
