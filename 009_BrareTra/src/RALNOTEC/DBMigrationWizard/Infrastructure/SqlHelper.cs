using System;
using System.Data;
using System.Data.Common;
using BrareTra.RALNOTEC.DBMigrationWizard.Infrastructure;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;

namespace BrareTra.RALNOTEC.Common.Databases
{
    /// <summary>
    /// The legacy SQL Server database's stored procedures for the job history (JobDataHelper): one
    /// shared command, its text and parameters set before each call, on the source's connection.
    /// </summary>
    internal static class SqlHelper
    {
        public static DbCommand Command { get; set; }

        public static string CommandText { get; set; }

        public static SqlParameter[] Parameters { get; set; }

        public static DbConnection CurConnection
        {
            get { return new System.Data.SqlClient.SqlConnection(MigrationConfig.ZalnoBexConnectionString); }
        }

        /// <summary>
        /// Runs CommandText with Parameters and returns what it reads.
        /// </summary>
        public static DataSet ExecDataSet(CommandType commandType)
        {
            Command = CurConnection.CreateCommand(CommandText);
            Command.CommandType = commandType;
            foreach (var parameter in Parameters ?? new SqlParameter[0])
            {
                var dbParameter = Command.CreateParameter();
                dbParameter.DbType = parameter.Type;
                dbParameter.ParameterName = parameter.Name;
                dbParameter.Value = parameter.Value ?? DBNull.Value;
                Command.Parameters.Add(dbParameter);
            }
            return Command.CreateDataSet();
        }
    }

    /// <summary>
    /// A parameter of SqlHelper's command.
    /// </summary>
    internal class SqlParameter
    {
        public DbType Type { get; set; }

        public string Name { get; set; }

        public object Value { get; set; }
    }
}
