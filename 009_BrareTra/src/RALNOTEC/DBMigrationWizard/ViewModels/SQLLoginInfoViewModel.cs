namespace BrareTra.RALNOTEC.DBMigrationWizard.ViewModels
{
    using System.ComponentModel.DataAnnotations;
    using System.Security;
    using Models;
    using Resources;
    using Services;

    /// <summary>
    /// Collects the SQL Server name, database and login for the target database.
    /// </summary>
    internal class SQLLoginInfoViewModel : BaseWizardViewModel
    {
        private SQLConnectionInfo _sqlConnectionInfo = new SQLConnectionInfo();
        private IMigrationService _migrationService = EngineMigrationService.Instance;
        private string _databaseName;
        private string _instructions;
        private string _serverName;
        private string _loginName;
        private SecureString _securePassword;
        private bool _useWindowsAuth;
        private bool _useSQLAuth;

        public override WizardStep Step
        {
            get { return WizardStep.SQLLoginInfo; }
        }

        public override void Refresh()
        {
        }

        /// <summary>
        /// Always succeeds; the Required attributes on ServerName and DatabaseName are only
        /// enforced by code that reads them through data annotations.
        /// </summary>
        public override bool Validate()
        {
            return true;
        }

        public string Instructions
        {
            get { return this._instructions; }
            set
            {
                this._instructions = value;
            }
        }

        /// <summary>
        /// Error text comes from the SQLLoginInfo resource class under this key.
        /// </summary>
        [Required(ErrorMessageResourceName = "InvalidServerNameRequired", ErrorMessageResourceType = typeof(SQLLoginInfo))]
        public string ServerName
        {
            get { return this._serverName; }
            set
            {
                this._serverName = value;
            }
        }

        [Required(ErrorMessageResourceName = "InvalidDatabaseNameRequired", ErrorMessageResourceType = typeof(SQLLoginInfo))]
        public string DatabaseName
        {
            get { return this._databaseName; }
            set
            {
                this._databaseName = value;
            }
        }

        /// <summary>
        /// LoginName and SecurePassword are stored even when Windows authentication is chosen.
        /// </summary>
        public string LoginName
        {
            get { return this._loginName; }
            set
            {
                this._loginName = value;
            }
        }

        public SecureString SecurePassword
        {
            get { return this._securePassword; }
            set
            {
                this._securePassword = value;
            }
        }

        public bool UseWindowsAuth
        {
            get { return this._useWindowsAuth; }
            set { this._useWindowsAuth = value; }
        }

        /// <summary>
        /// Always reports true, whatever UseWindowsAuth holds.
        /// </summary>
        public bool UseSQLAuth
        {
            get { return true; }
        }
    }
}
