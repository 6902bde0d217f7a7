/*
 * Runs the database migration on a background worker once the wizard shows this page, and turns
 * the migration service's progress callbacks into bindable properties. Refresh takes the
 * EngineMigrationService singleton, then StartMigration builds a BackgroundWorker whose DoWork
 * calls Migrate with the shared Config and this object as the progress handler. The service
 * reports back through StepChange, ProgressChange, ReportMigration and the status methods, each of
 * which sets properties that raise change notifications. When the worker completes, the outcome
 * picks the Description text, and only a true result sets Succeeded and raises MigrationComplete.
 */
using System;
using System.ComponentModel;
using System.Windows;
using NLog;
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;

namespace BrareTra.RALNOTEC.DBMigrationWizard.ViewModels
{
    class ExecuteMigrationViewModel : BaseWizardViewModel, IMigrationProgressHandler
    {
        #region Private Members

        #region Static

        /// <summary>
        /// Shared by all instances; it records a migration that throws and each member that
        /// ReportMigration says was not migrated.
        /// </summary>
        private static ILogger Logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Events

        /// <summary>
        /// Backing delegate for MigrationComplete; it is invoked only from the success branch of
        /// _Worker_RunWorkerCompleted.
        /// </summary>
        private EventHandler _RequestMigration;

        #endregion

        #region Services

        /// <summary>
        /// Null until Refresh runs InitializeMigrationService, which is why Refresh sets it before
        /// StartMigration.
        /// </summary>
        private IMigrationService _MigrationService;


        #endregion

        #region Properties

        private string _Description;
        private string _StepDescription;
        /// <summary>
        /// The step count and index are set only by StepChange; ReportMigration writes its group
        /// position into StepDescription text instead.
        /// </summary>
        private int _MigrateStepCount;
        private int _MigrateStepIndex;
        private string _ProgressDescription;
        /// <summary>
        /// The progress count and index change only through ProgressChange, which SetCurrentCount
        /// and ReportMigration both call.
        /// </summary>
        private int _ProgressCount;
        private int _ProgressIndex;
        private bool _ShowProgress;

        #endregion

        #region Workers

        /// <summary>
        /// A new worker replaces this field on each StartMigration, so every shown page starts its
        /// own run.
        /// </summary>
        private BackgroundWorker _Worker;

        #endregion

        #endregion

        #region Public Properties

        /// <summary>
        /// The Migrate step also disables MoveNextCommand in MainWindowViewModel, so the user
        /// cannot move past this page.
        /// </summary>
        public override WizardStep Step
        {
            get
            {
                return WizardStep.Migrate;
            }
        }

        public string Description
        {
            get 
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
                this.NotifyPropertyChanged(() => this.Description);
            }
        }

        public string StepDescription
        {
            get
            {
                return this._StepDescription;
            }
            set
            {
                this._StepDescription = value;
                this.NotifyPropertyChanged(() => this.StepDescription);
            }
        }

        public int MigrateStepCount
        {
            get
            {
                return this._MigrateStepCount;
            }
            set
            {
                this._MigrateStepCount = value;
                this.NotifyPropertyChanged(() => this.MigrateStepCount);
            }
        }

        public int MigrateStepIndex
        {
            get
            {
                return this._MigrateStepIndex;
            }
            set
            {
                this._MigrateStepIndex = value;
                this.NotifyPropertyChanged(() => this.MigrateStepIndex);
            }
        }

        public string ProgressDescription
        {
            get
            {
                return this._ProgressDescription;
            }
            set
            {
                this._ProgressDescription = value;
                this.NotifyPropertyChanged(() => this.ProgressDescription);
            }
        }

        public int ProgressCount
        {
            get
            {
                return this._ProgressCount;
            }
            set
            {
                this._ProgressCount = value;
                this.NotifyPropertyChanged(() => this.ProgressCount);
            }
        }

        public int ProgressIndex
        {
            get
            {
                return this._ProgressIndex;
            }
            set
            {
                this._ProgressIndex = value;
                this.NotifyPropertyChanged(() => this.ProgressIndex);
            }
        }

        /// <summary>
        /// Constant true, so a binding on it always has an indeterminate progress display
        /// available.
        /// </summary>
        public bool ProgressUnknown
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// True once the migration has finished without failing.
        /// </summary>
        public bool Succeeded { get; private set; }

        /// <summary>
        /// The subscribers are stored in _RequestMigration rather than in a field named after the
        /// event.
        /// </summary>
        public event EventHandler MigrationComplete
        {
            add { this._RequestMigration += value; }
            remove { this._RequestMigration -= value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Nothing on this page needs checking before leaving it.
        /// </summary>
        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// The page is shown: the migration starts.
        /// </summary>
        public override void Refresh()
        {
            // The service must be set first, because DoWork calls it as soon as the worker starts.
            InitializeMigrationService();
            StartMigration();
        }

        #endregion Public Methods

        #region Private Methods

        private void InitializeMigrationService()
        {
            _MigrationService = EngineMigrationService.Instance;
        }

        private void StartMigration()
        {
            Description = "Migrating the database...";
            _Worker = new BackgroundWorker();
            _Worker.DoWork += _Worker_DoWork;
            _Worker.RunWorkerCompleted += _Worker_RunWorkerCompleted;
            _Worker.RunWorkerAsync();
        }

        #endregion

        #region Events

        private void _Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Migrate's bool becomes e.Result; an exception thrown by Migrate ends up in e.Error
            // instead of escaping the worker.
            e.Result = _MigrationService.Migrate(Config, this);
        }

        private void _Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error is checked first because reading e.Result on a failed run throws instead of
            // returning a value.
            if (e.Error != null)
            {
                Logger.Error(e.Error, "Migration failed");
                Description = "The migration failed: " + e.Error.Message;
            }
            else if (!(bool)e.Result)
                Description = "The migration failed.";
            else
            {
                Succeeded = true;
                Description = "The migration is finished.";
                // Only a run where Migrate returned true raises MigrationComplete; both failure
                // branches just change Description.
                _RequestMigration?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        #region IMigrationProgressHandler

        /// <summary>
        /// Copies the service's step report into the three step properties, each raising its own
        /// notification; the result is always true.
        /// </summary>
        public bool StepChange(string description, int index, int total)
        {
            StepDescription = description;
            MigrateStepCount = total;
            MigrateStepIndex = index;
            return true;
        }

        /// <summary>
        /// The defaults let a call with no arguments clear the text and set the progress to 0 of 0.
        /// </summary>
        public bool ProgressChange(string description = "", int index = 0, int total = 0)
        {
            ProgressDescription = description;
            ProgressCount = total;
            ProgressIndex = index;
            return true;
        }

        public int ModuleBasePercentage { get; set; }
        public int ModuleIncrement { get; set; }

        /// <summary>
        /// Replaces only the text; the progress count and index keep their values.
        /// </summary>
        public void SetPersonalStatusMessage(string message)
        {
            ProgressDescription = message;
        }

        /// <summary>
        /// Keeps the current text and passes it back through ProgressChange with the new counts.
        /// </summary>
        public void SetCurrentCount(int index, int total)
        {
            ProgressChange(ProgressDescription, index, total);
        }

        /// <summary>
        /// Called by the group migrators for each member: the header and the group's place are the
        /// step's text, the member's place its progress.
        /// </summary>
        public bool ReportMigration(string description, bool ok, int groupNumber, int groupCount, int itemNumber, int itemCount, string headerMessage)
        {
            // For example, header "Tables", group 2 of 5 gives "Tables (2/5)".
            StepDescription = $"{headerMessage} ({groupNumber}/{groupCount})";
            // A failed member is only logged as a warning; progress still moves on to it.
            if (!ok)
                Logger.Warn("{0} {1} of group {2} not migrated", description, itemNumber, groupNumber);
            // Returns ProgressChange's result, which is always true.
            return ProgressChange(description, itemNumber, itemCount);
        }

        #endregion
    }
}
