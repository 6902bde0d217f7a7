/*
 * Extension methods that build connections and parameters through any DbProviderFactory and
 * DbCommand.
 */
using System.Data.Common;

namespace BrareTra.RALNOTEC.DBMigrationWizard
{
    /// <summary>
    /// Command and connection helpers the migrators use on any ADO.NET provider.
    /// </summary>
    internal static class DbExtensions
    {
        public static DbConnection GetConnection(this DbProviderFactory factory, string connectionString)
        {
            // The connection comes back unopened; the caller opens and disposes it.
            var connection = factory.CreateConnection();
            connection.ConnectionString = connectionString;
            return connection;
        }

        public static void AddParameter(this DbCommand command, string name, object value)
        {
            var parameter = command.CreateParameter();
            // "UserId" becomes "@UserId", while "@UserId" stays as given.
            parameter.ParameterName = name.StartsWith("@") ? name : "@" + name;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
    }
}
