using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.Models;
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

        protected DbDataReader GetDataReader(
            string query,
            IDictionary<string, object> parameters = null,
            int timeoutOverride = 0)
        {
            // The connection is not disposed here. CloseConnection ties it to the reader, so
            // callers must dispose the reader or the connection leaks.
            var con = OpenConnection();
            var sqlCommand = con.CreateCommand();
            // A timeout of zero or less keeps the default command timeout.
            if (timeoutOverride > 0)
                sqlCommand.CommandTimeout = timeoutOverride;
            sqlCommand.CommandText = query;
            sqlCommand.CommandType = CommandType.Text;
            
            // Values are bound as parameters, never joined into the text. A null dictionary means
            // a query without parameters.
            if (parameters != null)
            {
                foreach (var p in parameters)
                {
                    var parameter = sqlCommand.CreateParameter();
                    parameter.ParameterName = p.Key;
                    parameter.Value = p.Value ?? DBNull.Value;
                    sqlCommand.Parameters.Add(parameter);
                }
            }

            return sqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// Runs a job query: one page of it, sorted by the page's sort column first, when pageInfo is
        /// given, else all its rows.
        /// </summary>
        internal DbDataReader ExecuteQuery(IJobQueryBuilder query, PagingInfo pageInfo)
        {
            if (pageInfo != null)
                (query as JobListQueryBuilder)?.SortBy(pageInfo.SortColumn, pageInfo.SortDirection);
            var built = pageInfo != null ? query.Build(pageInfo.PageIndex, pageInfo.PageSize) : query.Build();
            return GetDataReader(built.Query, built.Parameters);
        }

        /// <summary>
        /// Runs work on a unit of work of the program's database and commits it.
        /// </summary>
        private protected void UnitOfWorkScope(Action<BrareTraUnitOfWork> work)
        {
            using (var unitOfWork = (BrareTraUnitOfWork)new UnitOfWorkFactory().CreateUnitOfWork())
            {
                work(unitOfWork);
                unitOfWork.Commit();
            }
        }

        protected DbConnection OpenConnection()
        {
            // The program's database (SQLite here; see BrareTraDbConfiguration).
            var con = new SQLiteConnection(_connectionString);
            con.Open();
            return con;
        }
    }
}
