using NLog;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Infrastructure;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    /// <summary>
    /// Base class for all migrators that will be used to migrate PAM data from one database to another.
    /// </summary>
    abstract class BaseMigrator
    {
        #region Fields & Constructors
        protected static ILogger _logger = LogManager.GetCurrentClassLogger();
        protected MigrationConfig _config;
        protected readonly string _migrateTableName;
        protected const string SYSTEM_USER_NAME = "SYSTEM";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BaseMigrator(MigrationConfig config, string tempTableName = "")
        {
            // A new Random is seeded from the clock, so migrators created within the same clock
            // tick can be given the same table name.
            var rand = new Random();
            _config = config;
            // With no name given, a table such as "TM_12345" is generated. The name is placed
            // straight into the SQL text, so a name passed in by the caller must be a valid
            // identifier.
            _migrateTableName = string.IsNullOrEmpty(tempTableName) ? $"TM_{ rand.Next(0, int.MaxValue)}" : tempTableName;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Adds a row to the migration table.  This is used for keeping track of any items that were added to the database for later use
        /// </summary>
        /// <param name="oldId">The ID of the original record</param>
        /// <param name="newId">The newly added record</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void AddMappedId(int oldId, int newId)
        {
            // Every call opens and closes its own destination connection, so each mapping is
            // written immediately and is not part of any surrounding transaction.
            using (var connection = _config.DestinationProviderConnectionSettings.Value.GetConnection(_config.DestinationConnectionSettings.Value))
            using (var command = connection.CreateCommand())
            {
                try
                {
                    // The back-quoted column names follow MySQL quoting rules.
                    command.CommandText = $@"INSERT INTO {_migrateTableName} (`OldId`, `NewId`) VALUES (@oldId, @newId)";
                    command.AddParameter("oldId", oldId);
                    command.AddParameter("newId", newId);
                    connection.Open();
                    command.ExecuteNonQuery();
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Obtains the new ID of an objec that was migrated.  This is only valid if the item was migrated before
        /// </summary>
        /// <param name="oldId">The original ID of the item to lookup</param>
        /// <returns>If a new ID was found then the ID, if not then -1</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected int GetMappedId(int oldId, string tableName = "")
        {
            // Passing a table name lets a migrator look up IDs that another migrator mapped, as
            // long as the table name of that run is known.
            var tn = (string.IsNullOrEmpty(tableName)) ? _migrateTableName : tableName;
            using (var connection = _config.DestinationProviderConnectionSettings.Value.GetConnection(_config.DestinationConnectionSettings.Value))
            using (var command = connection.CreateCommand())
            {
                try
                {
                    //Get a value if it exists
                    command.CommandText = $@"SELECT NewId FROM {tn} WHERE OldId = @mid";
                    command.AddParameter("mid", oldId);
                    connection.Open();
                    var result = command.ExecuteScalar();
                    // A missing mapping or a NULL value gives -1. If an old ID was mapped more
                    // than once, ExecuteScalar returns the first row found.
                    return (result != null && result != DBNull.Value) ? Convert.ToInt32(result) : -1;
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Creates the migration table in the target database.  Will not create the table if it alredy exists
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void CreateMigrateTable()
        {
            using (var connection = _config.DestinationProviderConnectionSettings.Value.GetConnection(_config.DestinationConnectionSettings.Value))
            using (var command = connection.CreateCommand())
            {
                try
                {
                    //Make sure the table does not exist then create it.
                    command.CommandText = $@"CREATE TABLE IF NOT EXISTS {_migrateTableName} (OldId INT NOT NULL, NewId INT NOT NULL)";
                    connection.Open();
                    command.ExecuteNonQuery();
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Moves every row of a legacy table, in ID order: insert adds the row to the destination
        /// (on the open destination connection it is given) and returns its new id, which is mapped
        /// to the row's ID in the migration table. Each row is a step of the progress.
        /// </summary>
        protected bool MigrateTable(IMigrationProgressHandler handler, string sourceTable, Func<DbDataReader, DbConnection, int> insert)
        {
            CreateMigrateTable();
            using (var source = _config.SourceProviderConnectionSettings.Value.GetConnection(_config.SourceConnectionSettings.Value))
            using (var countCommand = source.CreateCommand($"SELECT COUNT(*) FROM {sourceTable}"))
            using (var sourceCommand = source.CreateCommand($"SELECT * FROM {sourceTable} ORDER BY ID"))
            using (var destination = _config.DestinationProviderConnectionSettings.Value.GetConnection(_config.DestinationConnectionSettings.Value))
            {
                source.Open();
                destination.Open();
                int total = Convert.ToInt32(countCommand.ExecuteScalar());
                int index = 0;
                using (var sourceReader = sourceCommand.ExecuteReader())
                {
                    while (sourceReader.Read())
                    {
                        handler.ProgressChange(sourceTable, ++index, total);
                        AddMappedId(Convert.ToInt32(sourceReader["ID"]), insert(sourceReader, destination));
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Adds a row of the given column values to a destination table and returns its new id.
        /// </summary>
        protected static int Insert(DbConnection destination, string table, string idColumn, IDictionary<string, object> values)
        {
            var columns = string.Join(", ", values.Keys);
            using (var command = destination.CreateCommand($"INSERT INTO [{table}] ({columns}) VALUES (@{columns.Replace(", ", ", @")})"))
            {
                foreach (var value in values)
                    command.AddParameter(value.Key, value.Value ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
            using (var command = destination.CreateCommand($"SELECT MAX({idColumn}) FROM [{table}]"))
            {
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// A new, closed connection to the legacy database; Model.Database opens it for a read and
        /// closes it after.
        /// </summary>
        protected DbConnection Connection => _config.SourceProviderConnectionSettings.Value.GetConnection(_config.SourceConnectionSettings.Value);

        private MigrationModel _model;
        protected MigrationModel Model => _model ?? (_model = new MigrationModel(this));

        /// <summary>
        /// The migration as the row-by-row migrators see it: the legacy print control type (Standard:
        /// the legacy database names none to read) and Database, which reads legacy rows and saves
        /// each migrated item to this program's table, its legacy ID mapped to the new one.
        /// </summary>
        protected class MigrationModel
        {
            public MigrationModel(BaseMigrator migrator)
            {
                Database = new MigrationDatabase(migrator);
            }

            public PAPrintControlTypes PrintControlType { get; set; }
            public MigrationDatabase Database { get; }
        }

        protected class MigrationDatabase
        {
            private readonly BaseMigrator _migrator;

            public MigrationDatabase(BaseMigrator migrator)
            {
                _migrator = migrator;
                migrator.CreateMigrateTable();
            }

            /// <summary>The query's rows, the reader standing on each in turn; the connection is closed at the end.</summary>
            public IEnumerable<DbDataReader> GetRecords(DbConnection connection, string query)
            {
                using (connection)
                using (var command = connection.CreateCommand(query))
                {
                    connection.Open();
                    using (var reader = command.ExecuteReader())
                        while (reader.Read())
                            yield return reader;
                }
            }

            public int GetCount(DbConnection connection, string query)
            {
                using (connection)
                {
                    connection.Open();
                    return Convert.ToInt32(connection.CreateCommand($"SELECT COUNT(*) FROM ({query}) counted").ExecuteScalar());
                }
            }

            /// <summary>The query's rows (its parameters given) made into items; the connection is closed at the end.</summary>
            public List<T> ConstructList<T>(DbConnection connection, string query, Func<DbDataReader, T> construct, params DbParameter[] parameters)
            {
                var items = new List<T>();
                using (connection)
                using (var command = Command(connection, query, parameters))
                {
                    connection.Open();
                    using (var reader = command.ExecuteReader())
                        while (reader.Read())
                            items.Add(construct(reader));
                }
                return items;
            }

            /// <summary>The column of the query's first row; the type's default when there is none or it is null.</summary>
            public T GetValue<T>(DbConnection connection, string query, string column, params DbParameter[] parameters)
            {
                using (connection)
                using (var command = Command(connection, query, parameters))
                {
                    connection.Open();
                    using (var reader = command.ExecuteReader())
                        return reader.Read() && reader[column] != DBNull.Value ? (T)Convert.ChangeType(reader[column], typeof(T)) : default(T);
                }
            }

            /// <summary>The query on the connection, the parameters' names and values taken on in its provider's own parameters.</summary>
            private static DbCommand Command(DbConnection connection, string query, DbParameter[] parameters)
            {
                var command = connection.CreateCommand(query);
                foreach (var parameter in parameters)
                    command.AddParameter(parameter.ParameterName, parameter.Value);
                return command;
            }

            /// <summary>A statement run on this program's database.</summary>
            public void Save(string statement)
            {
                Destination(destination => { destination.ExecuteNonQuery(statement); return 0; });
            }

            /// <summary>A company of its name, its code the merge code (a company here keeps no more).</summary>
            public void Save(Company item)
            {
                _migrator.AddMappedId(item.ID, Destination(d => Insert(d, "Company", "CompanyId", new Dictionary<string, object> { { "Name", item.Name }, { "MergeCode", item.MergeCode } })));
            }

            /// <summary>A computer of its name, options and last transaction (a computer here keeps no card, PIN, location or logging).</summary>
            public void Save(Computer item)
            {
                _migrator.AddMappedId(item.ID, Destination(d => Insert(d, "Computer", "ComputerId", new Dictionary<string, object>
                {
                    { "Name", item.Name }, { "LastActivity", item.LastActivity }, { "AuthOption", (int)item.AuthOption },
                    { "DisconnectedOption", (int)item.DisconnectedOption }, { "DateModified", DateTime.Now }, { "UserModified", SYSTEM_USER_NAME }
                })));
            }

            private int Destination(Func<DbConnection, int> write)
            {
                using (var destination = _migrator._config.DestinationProviderConnectionSettings.Value.GetConnection(_migrator._config.DestinationConnectionSettings.Value))
                {
                    destination.Open();
                    return write(destination);
                }
            }
        }

        #endregion

        #region Migration Methods
        /// <summary>
        /// Migrates data from one database to another.
        /// </summary>
        /// <param name="handler">Class to handle progress</param>
        /// <returns>True if migration succeded, false otherwise</returns>
        public abstract bool Migrate(IMigrationProgressHandler handler);

        #endregion
    }
}
