/*
 * Backs the deployment admin window by holding the list of domain computers, three status filters
 * that set each computer's visibility, and the busy flags, progress values and text shown in the
 * status bar. The constructor builds the commands, and their can-execute checks read the busy and
 * executing flags. Background work runs through a BackgroundWorker whose argument is the work
 * itself. Progress reports feed UpdateProgress, and completion clears the flags and asks WPF to
 * re-query the commands. The busy, executing and progress values are read and written under
 * _syncIsBusy, which the setters re-enter when they update a dependent property.
 */
using BrareTra.Common.WPF;
using System;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.ObjectModel;
using BrareTra.ServiceInterface.DataContracts;
using BrareTra.RALNOTEC.ClientStatusDeploy.Model;

namespace BrareTra.AdminClient.ClientDeployment
{
    partial class MainWindowViewModel : BaseViewModel
    {
        #region Class Variables
        private RelayCommand _exitCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _uninstallCommand;
        private RelayCommand _selectAllCommand;
        private RelayCommand _refreshCommand;
        private RelayCommand _filterApplyCommand;
        private RelayCommand _filterClearCommand;
        /// <summary>
        /// Lock objects for the filter counts and the computer flags.
        /// </summary>
        private object _syncFilterNoReach = new object();
        private object _syncFilterInstalled = new object();
        private object _syncFilterUninstalled = new object();
        private object _syncHaveComputers = new object();
        private object _syncNoComputers = new object();
        /// <summary>
        /// Set back to zero by FilterMatching.
        /// </summary>
        private int _filterNoReachCount;
        private int _filterInstalledCount;
        private bool _internalChange;
        private bool _filterNoReach;
        private bool _filterInstalled;
        private bool _filterUninstalled;

        private int _statusProgressCurrent;
        private bool _isBusy;
        private bool _executingAction;
        private bool _cancelling;
        private int _statusProgressMax;
        private bool _haveComputers;
        private bool _showStart;
        private bool _statusProgressIndeterminate;
        private object _syncIsBusy = new object();

        private string _statusProgressMesg;
        private string _statusMesg;

        private ObservableCollection<DomainComputer> _computers;
        #endregion
        #region Properties
        #region Commands
        public RelayCommand ExitCommand
        {
            get => _exitCommand;
            private set => _exitCommand = value;
        }

        public RelayCommand CancelCommand
        {
            get => _cancelCommand;
            private set => _cancelCommand = value;
        }

        public RelayCommand UninstallCommand
        {
            get => _uninstallCommand;
            private set => _uninstallCommand = value;
        }

        public RelayCommand SelectAllCommand
        {
            get => _selectAllCommand;
            private set => _selectAllCommand = value;
        }

        public RelayCommand RefreshCommand
        {
            get => _refreshCommand;
            private set => _refreshCommand = value;
        }

        public RelayCommand FilterCommand
        {
            get => _filterApplyCommand;
            private set => _filterApplyCommand = value;
        }

        public RelayCommand ClearFiltersCommand
        {
            get => _filterClearCommand;
            private set => _filterClearCommand = value;
        }
        #endregion

        #region Filters
        public bool FilterNoReach
        {
            get => _filterNoReach;
            set => SetProperty(ref _filterNoReach, value);
        }

        public bool FilterInstalled
        {
            get => _filterInstalled;
            set => SetProperty(ref _filterInstalled, value);
        }

        public bool FilterUninstalled
        {
            get => _filterUninstalled;
            set => SetProperty(ref _filterUninstalled, value);
        }
        #endregion
        #region Computer data

        /// <summary>
        /// ApplyFilter hides entries by setting IsVisible rather than removing them from this
        /// collection.
        /// </summary>
        public ObservableCollection<DomainComputer> Computers => _computers;

        #endregion
        #region StatusBar
        /// <summary>
        /// Clearing the flag stops the indeterminate bar and shows the start control again. Only a
        /// real change raises NotBusy, CanStartAction and CanRefresh, which all derive from this
        /// flag. Setting StatusProgressIndeterminate takes _syncIsBusy again, which works because a
        /// C# lock can be re-entered by the thread that already holds it.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                lock (_syncIsBusy) return _isBusy;
            }
            set
            {
                lock (_syncIsBusy)
                {
                    var PropertyChanged = SetProperty(ref _isBusy, value);


                    if (!value)
                    {
                        StatusProgressIndeterminate = false;
                        if (!_showStart) ShowStart = true;
                    }

                    if (PropertyChanged)
                    {
                        NotifyPropertyChanged(nameof(NotBusy));
                        NotifyPropertyChanged(nameof(CanStartAction));
                        NotifyPropertyChanged(nameof(CanRefresh));
                    }
                }
            }
        }

        public bool NotBusy => !IsBusy;

        /// <summary>
        /// ActivateUninstall or DeactivateUninstall runs on every set, even when the value is
        /// unchanged, while IsExecutingAction is raised again only on a change.
        /// </summary>
        public bool IsExecutingAction
        {
            get
            {
                lock (_syncIsBusy) return _executingAction;
            }
            set
            {
                lock (_syncIsBusy)
                {
                    var PropertyChanged = SetProperty(ref _executingAction, value);

                    if (_executingAction) ActivateUninstall();
                    else DeactivateUninstall();

                    if (PropertyChanged)
                    {
                        NotifyPropertyChanged(nameof(IsExecutingAction));
                    }
                }
            }
        }

        /// <summary>
        /// NoComputers is the inverse of this flag, so a change here also raises NoComputers.
        /// </summary>
        public bool HaveComputers
        {
            get
            {
                lock (_syncHaveComputers) return _haveComputers;
            }

            set
            {
                lock (_syncHaveComputers)
                {
                    if (SetProperty(ref _haveComputers, value))
                    {
                        NotifyPropertyChanged(nameof(NoComputers));
                    }
                }
            }
        }

        public bool NoComputers
        {
            get
            {
                lock (_syncNoComputers) return !_haveComputers;
            }
        }

        public bool CanRefresh => NotBusy;

        public bool CanStartAction => NotBusy;

        public bool ShowStart
        {
            get
            {
                lock (_syncIsBusy) return _showStart;
            }
            set => SetProperty(ref _showStart, value);
        }

        public string StatusMesg
        {
            get => _statusMesg;
            set => SetProperty(ref _statusMesg, value);
        }
        public string StatusProgressMesg
        {
            get => _statusProgressMesg;
            set => SetProperty(ref _statusProgressMesg, value);
        }

        /// <summary>
        /// A value of -1 in either the current or the maximum progress marks the bar as
        /// indeterminate, and the check runs only when the value changes. For example, Current=5
        /// with Max=-1 is indeterminate, and setting Max to 10 afterwards makes it false.
        /// </summary>
        public int StatusProgressCurrent
        {
            get
            {
                lock (_syncIsBusy) return _statusProgressCurrent;
            }
            set
            {
                lock (_syncIsBusy)
                {
                    if (SetProperty(ref _statusProgressCurrent, value))
                    {
                        StatusProgressIndeterminate = value == -1 || StatusProgressMax == -1;
                    }
                }
            }
        }
        public int StatusProgressMax
        {
            get
            {
                lock (_syncIsBusy) return _statusProgressMax;
            }
            set
            {
                lock (_syncIsBusy)
                {
                    if (SetProperty(ref _statusProgressMax, value))
                    {
                        StatusProgressIndeterminate = value == -1 || StatusProgressCurrent == -1;
                    }
                }
            }
        }

        
        public bool StatusProgressIndeterminate
        {
            get
            {
                lock (_syncIsBusy) return _statusProgressIndeterminate;
            }
            set
            {
                lock (_syncIsBusy)
                {
                    if (SetProperty(ref _statusProgressIndeterminate, value))
                    {
                        _logger.Trace($"StatusProgressIndeterminate: '{value}'");
                    }
                }
            }
        }
        #endregion

        #endregion
        /// <summary>
        /// Each command's second delegate is its can-execute check. Exit, SelectAll, Refresh,
        /// Filter and ClearFilters are enabled only when not busy. Cancel is enabled only while an
        /// action runs and no cancel is under way. Uninstall has no check.
        /// </summary>
        public MainWindowViewModel()
        {
            _computers = new ObservableCollection<DomainComputer>();

            ExitCommand = new RelayCommand(param => System.Windows.Application.Current.Shutdown(), param => NotBusy);
            CancelCommand = new RelayCommand(param => Cancel(), param => IsExecutingAction && !_cancelling);
            UninstallCommand = new RelayCommand(param => Uninstall());
            SelectAllCommand = new RelayCommand(param => SelectAll(), param => IsBusy == false);
            RefreshCommand = new RelayCommand(param => Refresh(), param => CanRefresh);
            FilterCommand = new RelayCommand(param => ApplyFilter(), param => CanStartAction);
            ClearFiltersCommand = new RelayCommand(param => ClearFilters(), param => CanStartAction);
        }


        #region Window Events

        /// <summary>
        /// Closing the window shuts the whole application down before returning true to the base
        /// class.
        /// </summary>
        public override bool HandleWindowClosing()
        {
            System.Windows.Application.Current.Shutdown();
            return true;
        }
        #endregion

        #region Filter functions
        /// <summary>
        /// Only resets the flags, so computers keep their current visibility until the filter
        /// command runs ApplyFilter.
        /// </summary>
        private void ClearFilters()
        {
            FilterNoReach = false;
            FilterInstalled = false;
            FilterUninstalled = false;
        }

        private void ApplyFilter()
        {
            // Don't allow the filtering to change if we are busy
            if (_executingAction) { return; }

            // with no filter checked every computer shows, else those of a checked filter
            bool any = FilterNoReach || FilterInstalled || FilterUninstalled;
            // Because && binds tighter than ||, a computer shows if it matches any checked filter:
            // NoReach status, an installed client, or reachable without a client. For example,
            // with only FilterUninstalled checked, a NoReach computer without a client stays
            // hidden.
            foreach (var computer in _computers)
                computer.IsVisible = !any || FilterNoReach && computer.Status == DeploymentStatus.NoReach || FilterInstalled && computer.ClientInstalled
                    || FilterUninstalled && computer.Status != DeploymentStatus.NoReach && !computer.ClientInstalled;
        }

        /// <summary>
        /// Zeroes both filter counts, each under its own lock, and always returns 0.
        /// </summary>
        private int FilterMatching()
        {
            lock (_syncFilterNoReach) _filterNoReachCount = 0;
            lock (_syncFilterInstalled) _filterInstalledCount = 0;
            return 0;
        }
        #endregion

        #region Action Begin/End
        /// <summary>
        /// Runs on the worker thread. The cast throws unless the argument is a Func taking the
        /// worker, so callers must pass work in that shape, and the work receives the worker that
        /// runs it.
        /// </summary>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker's argument is its work: the result is what the work returns.
            e.Result = ((Func<BackgroundWorker, object>)e.Argument)((BackgroundWorker)sender);
        }

        /// <summary>
        /// Clearing IsExecutingAction before IsBusy means DeactivateUninstall runs while still
        /// busy, and then IsBusy false shows the start control again. Resetting _cancelling
        /// re-enables Cancel for the next action. InvalidateRequerySuggested has WPF re-run the
        /// can-execute checks, so the buttons reflect the new flags without waiting for user input.
        /// </summary>
        private void DoWorkComplete(Object sender, EventArgs e)
        {
            IsExecutingAction = false;
            IsBusy = false;

            _cancelling = false;
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Keeps the current status text and maximum. The reported percentage becomes the current
        /// value, and UserState becomes the progress text, or null if it is not a string. With
        /// Max=100, a 40% report shows 40 of 100.
        /// </summary>
        private void WorkerProgressChanged(Object sender, ProgressChangedEventArgs e)
        {
            UpdateProgress(StatusMesg, e.UserState as string, e.ProgressPercentage, StatusProgressMax);
        }

        /// <summary>
        /// Max is set before current, and each setter recomputes the indeterminate flag from both
        /// values, so the end state reflects both. Going from Max=-1, Current=-1 to Max=10,
        /// Current=3, setting Max still sees Current=-1 and stays indeterminate, and then setting
        /// Current clears it. The defaults give an empty determinate bar.
        /// </summary>
        private void UpdateProgress(string statusMessage, string message = "", int currentValue = 0, int MaxValue = 0)
        {
            _logger.Trace($"Updating the UI with the following information, [{statusMessage}] Message='{message}' currentValue='{currentValue}' MaxValue='{MaxValue}'");
            StatusMesg = statusMessage;
            StatusProgressMesg = message;
            StatusProgressMax = MaxValue;
            StatusProgressCurrent = currentValue;
        }
        #endregion
    }
}
