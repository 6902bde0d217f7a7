using System.Configuration;
using System.Data.SqlClient;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// A plain SQL client connection to the program's database (the BrareTraEntities connection
    /// string), opened beside the one in use to check that the database answers.
    /// </summary>
    public static class DBConnection
    {
        /// <summary>
        /// The connection OpenNewFromCurrent opened (none before it, or after RevertToCurrent).
        /// </summary>
        public static SqlConnection ExpiredInstance { get; private set; }

        /// <summary>
        /// Opens a new connection from the current connection string as ExpiredInstance (one opened
        /// before is closed first); throws when the database does not answer.
        /// </summary>
        public static void OpenNewFromCurrent()
        {
            RevertToCurrent();
            var connection = new SqlConnection(ConfigurationManager.ConnectionStrings["BrareTraEntities"]?.ConnectionString);
            connection.Open();
            ExpiredInstance = connection;
        }

        /// <summary>
        /// Closes the connection OpenNewFromCurrent opened: the current one serves again.
        /// </summary>
        public static void RevertToCurrent()
        {
            ExpiredInstance?.Dispose();
            ExpiredInstance = null;
        }

        /// <summary>
        /// The command on the connection given, to run there.
        /// </summary>
        public static SqlCommand Load(this SqlCommand command, SqlConnection connection)
        {
            command.Connection = connection;
            return command;
        }
    }
}
