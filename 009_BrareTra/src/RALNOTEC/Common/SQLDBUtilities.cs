/*
 * Administers a SQL Server instance for the caller: starting and stopping its service, checking
 * and adding trace flags, creating databases, adding logins and database users, checking
 * permissions, running scripts and opening connections. Settings come in once through the
 * constructor and are kept in readonly fields. As written, each bool member returns true and each
 * string or SqlConnection member returns null, whatever the arguments.
 */
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Security;
using System.ServiceProcess;
using Microsoft.Win32;


namespace BrareTra.RALNOTEC.Common
{
    class SQLDBUtilities
    {
        /// <summary>
        /// All settings below are readonly, so only the constructor can assign them; a changed
        /// server or login needs a new instance.
        /// </summary>
        private readonly string _serverName;
        private readonly string _instanceName;
        private readonly string _loginName;

        private readonly string _loginPassword;

        private readonly SecureString _securedPassword;

        private readonly bool _useWindowsAuth;

        /// <summary>
        /// loginName and loginPassword are optional, defaulting to an empty string and null, and
        /// the password arrives as a SecureString.
        /// </summary>
        public SQLDBUtilities(string serverName, bool useWindowsAuth, string loginName = "", SecureString loginPassword = null)
        {
        }

        public string ServerName
        {
            get { return null; }
        }

        public string InstanceName
        {
            get { return null; }
        }

        public bool IsLocalInstance
        {
            get
            {
                return true;
            }
        }

        public bool StartServer()
        {
            return true;
        }

        public bool StopServer()
        {
            return true;
        }

        public bool AddTraceFlag(string traceFlag)
        {

            return true;
        }

        public bool HasTraceFlag(string traceFlag)
        {

            return true;
        }

        public bool CreateDatabase(string databaseName, bool dropExisting)
        {
            return true;
        }

        public bool DatabaseExists(string databaseName)
        {
            return true;
        }

        public bool LoginExists(string loginName)
        {
            return true;
        }

        /// <summary>
        /// useTransaction defaults to true; the two private helpers below take an open connection
        /// and the script already split into a statement array.
        /// </summary>
        public bool RunScript(string databaseName, string script, bool useTransaction = true)
        {
            return true;
        }

        private bool ProcessStatements(SqlConnection connection, string[] statements)
        {

            return true;
        }
        private bool ProcessStatementsWithoutTransaction(SqlConnection connection, string[] statements)
        {

            return true;
        }


        public bool AddSqlLogin(string loginName, string password)
        {

            return true;
        }

        public bool SetSqlLoginPassword(string loginName, string password)
        {

            return true;
        }

        public bool AddWindowsLogin(string loginName)
        {
           

            return true;
        }

        public bool AddLoginToDatabase(string loginName, string databaseName)
        {

            return true;
        }

        /// <summary>
        /// dbName is optional and defaults to an empty string.
        /// </summary>
        public bool HasPermission(string permissionName, string dbName = "")
        {

            return true;
        }


        public bool TestConnection(string databaseName)
        {
            return true;
        }

        public SqlConnection OpenConnection(string databaseName)
        {
            return null;
        }

        public string BuildConnectionString(string databaseName)
        {
            return null;
        }


    }
}
