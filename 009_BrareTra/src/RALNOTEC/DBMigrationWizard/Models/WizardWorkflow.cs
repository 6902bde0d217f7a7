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
    /// <summary>
    /// Drives the wizard by holding one view model per step and swapping CurrentPage between them;
    /// each page decides whether and where it may move.
    /// </summary>
    internal class WizardWorkflow : BaseChangeModel
    {
        private MigrationConfig _config;
        private readonly Dictionary<WizardStep, BaseWizardViewModel> _stepModelMap;
        private BaseWizardViewModel _currentPage;
        private readonly IShutdownHandler _shutdownHandler;
        private readonly IMigrationService _migrateService;
        private readonly IMessageBowelveFen _messageBowelveFen;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WizardWorkflow(MigrationConfig migrateConfig,
            IMigrationService migrateService,
            IShutdownHandler shutdown,
            IMessageBowelveFen messageBowelveFen)
        {
            // Every step reached through GetNextStep or GetPreviousStep must be registered here,
            // otherwise the dictionary lookup in MoveNext or MovePrevious throws
            // KeyNotFoundException.
            _stepModelMap = new Dictionary<WizardStep, BaseWizardViewModel>();

            // One source provider and one destination provider are shared by all pages, so
            // connection details entered on one step are seen by the later steps that received the
            // same instance.
            var source = new DataProvider(migrateConfig.SourceProviderConnectionSettings.Value, migrateConfig.SourceConnectionSettings.Value);
            var dest = new DataProvider(migrateConfig.DestinationProviderConnectionSettings.Value, migrateConfig.DestinationConnectionSettings.Value);
            _stepModelMap.Add( WizardStep.ConnectSource,  new ConnectSourceViewModel(source));
            _stepModelMap.Add(WizardStep.MigrationOptions, new MigrationOptionsViewModel(source));
            _stepModelMap.Add(WizardStep.ConnectDestination, new ConnectDestinationViewModel(dest, migrateConfig, migrateService));
            _stepModelMap.Add(WizardStep.MigrationStats, new MigrationStatsViewModel(source));
            _stepModelMap.Add(WizardStep.MigrationProgress, new MigrationProgressViewModel(source, dest, migrateConfig, migrateService));

            //Set the first page
            CurrentPage = _stepModelMap[WizardStep.ConnectSource];

            _config = migrateConfig;
            _shutdownHandler = shutdown;
            _migrateService = migrateService;
            _messageBowelveFen = messageBowelveFen;

            //Hook the page to move next
            ConnectSourceViewModel.SourceConnecting += (a, e) => { MoveNext(); };
        }

        public BaseWizardViewModel CurrentPage
        {
            get { return _currentPage; }
            // The setter is private so that page changes only go through MoveNext and
            // MovePrevious, which ask the current page first.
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
            // A page that refuses to advance, or that reports no next step, leaves CurrentPage
            // unchanged and returns false.
            if (CurrentPage.CanAdvance())
            {
                WizardStep nextStep;
                if (!CurrentPage.GetNextStep(out nextStep))
                    return false;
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
            // Works the same way as MoveNext but backwards, using CanRetreat and GetPreviousStep.
            if (CurrentPage.CanRetreat())
            {
                WizardStep nextStep;
                if (!CurrentPage.GetPreviousStep(out nextStep))
                    return false;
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
            _messageBowelveFen.Show("Migration Done", "Migration to the new database is finished. Would you liek to shutdown the application?",  System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Information);
        }


        private void CreateTestDB()
        {
        }


    }
}
