/*
 * Holds a SQL Server login and builds its connection string on demand.
 */
using System.Data.SqlClient;
using System.Security;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Models
{
    /// <summary>
    /// Server, database and login of a SQL Server database, as the SQL login page collects them.
    /// </summary>
    internal class SQLConnectionInfo
    {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string LoginName { get; set; }
        public SecureString SecurePassword { get; set; }
        public bool UseWindowsAuth { get; set; }

        /// <summary>
        /// Rebuilt on every read. With Windows authentication no user or password is added;
        /// otherwise a null SecurePassword gives an empty password, and a set one is turned into
        /// plain text through NetworkCredential to go into the string.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                var builder = new SqlConnectionStringBuilder { DataSource = ServerName, InitialCatalog = DatabaseName, IntegratedSecurity = UseWindowsAuth };
                if (!UseWindowsAuth)
                {
                    builder.UserID = LoginName;
                    builder.Password = SecurePassword == null ? "" : new System.Net.NetworkCredential("", SecurePassword).Password;
                }
                return builder.ConnectionString;
            }
        }
    }
}
