using System.Security;

namespace BrareTra.RALNOTEC.DBMigrationWizard.ViewModels
{
    using Models;

    /// <summary>
    /// Holds the application password as a SecureString so the plain text is not kept in a managed
    /// string.
    /// </summary>
    internal class SetPAPasswordViewModel : BaseWizardViewModel
    {
        private SecureString _paPassword;

        /// <summary>
        /// Any value passes, including a null password; it is handed on to the migration.
        /// </summary>
        public override bool Validate()
        {
            Config.PAPassword = PAPassword;
            return true;
        }

        public override WizardStep Step { get; } = WizardStep.SetPAPassword;

        public SecureString PAPassword
        {
            get { return _paPassword; }
            set
            {
                _paPassword = value;
            }
        }
    }
}
