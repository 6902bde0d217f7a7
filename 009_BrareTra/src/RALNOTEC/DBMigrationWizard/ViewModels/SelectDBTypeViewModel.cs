/*
 * Wizard page that chooses the kind of source database: Validate accepts any choice, and
 * GetNextStep branches on DatabaseType to pick the page that asks for the source details.
 */
using NLog;
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;

namespace BrareTra.RALNOTEC.DBMigrationWizard.ViewModels
{
    class SelectDBTypeViewModel : BaseWizardViewModel
    {
        #region Private members

        private DatabaseType _DatabaseType;

        #endregion

        #region Public Properites

        public override WizardStep Step
        {
            get
            {
                return WizardStep.Database;
            }
        }

        public DatabaseType DatabaseType
        {
            get
            {
                return this._DatabaseType;
            }
            set
            {
                this._DatabaseType = value;         
                this.NotifyPropertyChanged(() => this.DatabaseType);
            }
        }
        #endregion

        /// <summary>
        /// Every DatabaseType value leads to a next page, so there is nothing to refuse here.
        /// </summary>
        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// An Access database is picked as a file, a SQL Server one by its login.
        /// </summary>
        public override bool GetNextStep(out WizardStep step)
        {
            // Any value other than Access, not only SQL Server, leads to SQLLoginInfo.
            step = DatabaseType == DatabaseType.Access ? WizardStep.AccessDatabase : WizardStep.SQLLoginInfo;
            // A next step is always reported.
            return true;
        }

    }
}
