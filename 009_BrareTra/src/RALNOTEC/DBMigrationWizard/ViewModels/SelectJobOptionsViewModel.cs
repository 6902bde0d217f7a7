/*
 * Holds the job migration option and start time chosen in the wizard's job-options step and copies
 * both into the shared Config when Validate runs.
 */
namespace BrareTra.RALNOTEC.DBMigrationWizard.ViewModels
{
    using Models;
    using System;

    internal class SelectJobOptionsViewModel : BaseWizardViewModel
    {
        private MigrateJobOption _jobOption;
        private DateTime _jobOptionDate;

        public override bool Validate()
        {
            Config.JobMigrationOption = JobOption;
            // Validate accepts any values, so a date that was never set reaches Config as
            // DateTime.MinValue.
            Config.StartTime = JobOptionDate;
            return true;
        }

        public override WizardStep Step { get; } = WizardStep.JobOptions;


        public MigrateJobOption JobOption
        {
            get { return _jobOption; }
            set
            {
                _jobOption = value;
            }
        }

        public DateTime JobOptionDate
        {
            get { return _jobOptionDate; }
            set
            {
                _jobOptionDate = value;
            }
        }
    }
}
