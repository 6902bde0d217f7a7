using System;
using System.Linq.Expressions;
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;

namespace BrareTra.RALNOTEC.DBMigrationWizard.ViewModels
{
    /// <summary>
    /// Base for the wizard pages. The workflow hands every page the shared migration settings and
    /// the page that follows it; a page may be left when it validates.
    /// </summary>
    internal abstract class BaseWizardViewModel : BaseViewModel
    {
        public abstract WizardStep Step { get; }

        public MigrationConfig Config { get; set; }

        public WizardStep? NextStep { get; set; }

        public WizardStep? PreviousStep { get; set; }

        /// <summary>
        /// Runs before leaving the page; pages copy their values into the settings here.
        /// </summary>
        public virtual bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Called when the page is shown.
        /// </summary>
        public virtual void Refresh()
        {
        }

        public bool CanAdvance()
        {
            return Validate();
        }

        public bool CanRetreat()
        {
            return PreviousStep.HasValue;
        }

        public virtual bool GetNextStep(out WizardStep step)
        {
            step = NextStep.GetValueOrDefault();
            return NextStep.HasValue;
        }

        public bool GetPreviousStep(out WizardStep step)
        {
            step = PreviousStep.GetValueOrDefault();
            return PreviousStep.HasValue;
        }

        protected void NotifyPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }
    }
}
