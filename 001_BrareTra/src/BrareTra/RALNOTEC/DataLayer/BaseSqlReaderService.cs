using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BrareTra.RALNOTEC.Util.DataLayer;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Base for raw ADO.NET reads. The connection string is checked once, when the object is built.
    /// </summary>
    public abstract class BaseSqlReaderService
    {
        private readonly string _connectionString;

        protected BaseSqlReaderService()
                                  => _connectionString = DataLayerUtility.GetValidConnectionString();

        protected SqlDataReader GetDataReader(
            string query,
            IDictionary<string, object> parameters = null,
            int timeoutOverride = 0)
        {
            // The connection is not disposed here. CloseConnection ties it to the reader, so
            // callers must dispose the reader or the connection leaks.
            var con = OpenConnection();
            var sqlCommand = con.CreateCommand();
            // A timeout of zero or less keeps the default SqlCommand timeout.
            if (timeoutOverride > 0)
                sqlCommand.CommandTimeout = timeoutOverride;
            sqlCommand.CommandText = query;
            sqlCommand.CommandType = CommandType.Text;
            
            // Values are bound as parameters, never joined into the text. A null dictionary means
            // a query without parameters.
            if (parameters != null) 
                sqlCommand.Parameters.AddRange(parameters.Select( p => new SqlParameter( p.Key, p.Value ) ).ToArray());

            return sqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
        }

        protected SqlConnection OpenConnection()
        {
            var con = new SqlConnection(_connectionString);
            con.Open();
            return con;
        }
    }
}
