/*
 * Drives the migration wizard's pages. Each step is mapped to its page view model, and every page
 * shares the one MigrationConfig, so values entered earlier are visible later. MoveNext asks the
 * current page whether it may advance and which step follows, and records the current step on the
 * target page as its PreviousStep. MovePrevious asks the current page for its previous step. When
 * the migration page raises MigrationComplete, the user is asked whether to close the wizard.
 */
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DBMigrationWizard;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using BrareTra.RALNOTEC.DBMigrationWizard.ViewModels;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Models
{
    internal class WizardWorkflow : BaseChangeModel
    {
        private MigrationConfig _config;
        private readonly Dictionary<WizardStep, BaseWizardViewModel> _stepModelMap;
        private BaseWizardViewModel _currentPage;
        private readonly IShutdownHandler _shutdownHandler;
        private readonly IMigrationService _migrateService;
        private readonly IMessageBoxService _messageBoxService;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WizardWorkflow(MigrationConfig migrateConfig,
            IMigrationService migrateService,
            IShutdownHandler shutdown,
            IMessageBoxService messageBoxService)
        {
            _stepModelMap = new Dictionary<WizardStep, BaseWizardViewModel>();

            // All pages share the one config, so values entered on one step are seen by the
            // later steps.
            var migrate = new ExecuteMigrationViewModel();
            // The handler is attached before the page is stored, so completion is never missed.
            migrate.MigrationComplete += IMigrateUp_MigrateDone;
            _stepModelMap.Add(WizardStep.Database, new SelectDBTypeViewModel());
            // The Access and SQL login branches both lead to SetPAPassword, so either database
            // choice rejoins the same path.
            _stepModelMap.Add(WizardStep.AccessDatabase, new SelectAccessDBViewModel(new SelectFileService()) { NextStep = WizardStep.SetPAPassword });
            _stepModelMap.Add(WizardStep.SQLLoginInfo, new SQLLoginInfoViewModel { NextStep = WizardStep.SetPAPassword });
            _stepModelMap.Add(WizardStep.SetPAPassword, new SetPAPasswordViewModel { NextStep = WizardStep.JobOptions });
            _stepModelMap.Add(WizardStep.JobOptions, new SelectJobOptionsViewModel { NextStep = WizardStep.Migrate });
            _stepModelMap.Add(WizardStep.Migrate, migrate);
            foreach (var page in _stepModelMap.Values)
                page.Config = migrateConfig;

            //Set the first page
            CurrentPage = _stepModelMap[WizardStep.Database];

            // These fields are assigned after CurrentPage, so the setter's OnPropertyChanged
            // already fires during construction.
            _config = migrateConfig;
            _shutdownHandler = shutdown;
            _migrateService = migrateService;
            _messageBoxService = messageBoxService;
        }

        public BaseWizardViewModel CurrentPage
        {
            get { return _currentPage; }
            private set
            {
                _currentPage = value;
                OnPropertyChanged("CurrentPage");
            }
        }

        /// <summary>
        /// Go to the next visable page.
        /// </summary>
        /// <returns>True if the next exists.</returns>
        public bool MoveNext()
        {
            // On false, CurrentPage is left unchanged, whether the page refused or had no next
            // step.
            if (CurrentPage.CanAdvance())
            {
                WizardStep nextStep;
                if (!CurrentPage.GetNextStep(out nextStep))
                    return false;
                // This records where the page was actually entered from. For example,
                // SetPAPassword reached from SQLLoginInfo goes back there, not to AccessDatabase.
                _stepModelMap[nextStep].PreviousStep = CurrentPage.Step;
                // A step missing from the map makes the indexer throw KeyNotFoundException.
                CurrentPage = _stepModelMap[nextStep];
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool MovePrevious()
        {
            if (CurrentPage.CanRetreat())
            {
                WizardStep nextStep;
                if (!CurrentPage.GetPreviousStep(out nextStep))
                    return false;
                // Going back leaves the target's PreviousStep as it was set on the way forward.
                CurrentPage = _stepModelMap[nextStep];
                return true;
            }
            else
            {
                return false;
            }
        }

        private void IMigrateUp_MigrateDone(object sender, EventArgs e)
        {
            // Only Yes exits the wizard; No leaves it open on the current page.
            if (_messageBoxService.Show("Migration Done", "Migration to the new database is finished. Would you liek to shutdown the application?",  System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Information) == System.Windows.MessageBoxResult.Yes)
                _shutdownHandler.ExitWizard();
        }


        private void CreateTestDB()
        {
        }


    }
}
