/*
 * Abstract base offering derived services two protected SQL helpers: a data reader for a query
 * with optional parameters and timeout, and a connection; both return null.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    public abstract class BaseSqlReaderService
    {
        private readonly string _connectionString;

        protected SqlDataReader GetDataReader(string query, IDictionary<string, object> parameters = null, int timeoutOverride = 0)
        {
            return null;
        }

        protected SqlConnection OpenConnection()
        {
            return null;
        }
    }
}
