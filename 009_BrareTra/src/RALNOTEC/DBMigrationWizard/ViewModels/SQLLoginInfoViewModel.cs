/*
 * Collects the SQL Server name, database, login and password for the wizard's source-login step
 * and, on Validate, checks them, tests the connection and records it as the migration source.
 * Validate first runs the data-annotation checks (ServerName and DatabaseName are required), then
 * copies the properties into one connection-info object held for the life of the view model. It
 * asks the migration service to test that object and only on success writes the provider name and
 * connection string into the shared Config and MigrationConfig. Property setters only store
 * values.
 */
namespace BrareTra.RALNOTEC.DBMigrationWizard.ViewModels
{
    using System.ComponentModel.DataAnnotations;
    using System.Security;
    using Models;
    using Resources;
    using Services;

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
        /// The login must connect; it then becomes the source of the migration.
        /// </summary>
        public override bool Validate()
        {
            // When ValidateModel leaves errors in HasErrors, the method returns before any
            // connection attempt, so the service is not called with a missing server or database
            // name.
            ValidateModel();
            if (HasErrors)
                return false;
            // The same connection-info object is reused on each call and every field is
            // overwritten; the login name and password are copied even when Windows authentication
            // is chosen.
            _sqlConnectionInfo.ServerName = ServerName;
            _sqlConnectionInfo.DatabaseName = DatabaseName;
            _sqlConnectionInfo.LoginName = LoginName;
            _sqlConnectionInfo.SecurePassword = SecurePassword;
            _sqlConnectionInfo.UseWindowsAuth = UseWindowsAuth;
            // A failed test returns false before Config is touched, so any source settings from an
            // earlier successful call stay in place.
            if (!_migrationService.TestConnection(_sqlConnectionInfo))
                return false;
            // The provider is fixed to the SqlClient invariant name, and the connection string is
            // built by the connection-info object from the values copied above.
            Config.SourceProviderName = "System.Data.SqlClient";
            Config.SourceConnectionString = _sqlConnectionInfo.ConnectionString;
            MigrationConfig.ZalnoBexConnectionString = Config.SourceConnectionString;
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
        /// Has no setter and is always the opposite of UseWindowsAuth, so setting UseWindowsAuth to
        /// false makes this true.
        /// </summary>
        public bool UseSQLAuth
        {
            get { return !UseWindowsAuth; }
        }
    }
}
