namespace BrareTra.RALNOTEC.DBMigrationWizard.Infrastructure
{
  using System.Collections.Concurrent;
  using Common.Databases;
  using NLog;
  using System;
  using System.Data;
  using System.Data.Common;
  using System.Data.SqlClient;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using DUtils;

  /// <summary>
  /// DatabaseHelper class.
  /// </summary>
  internal static class DatabaseHelper
  {
    /// 
    /// all private members enumerated for easy tracking.
    /// 
    #region all the private members.
    #region Fields.
    /// <summary>
    /// cache all tables created in temp db for easy management.
    /// </summary>
    private static ConcurrentDictionary<string, TempTableCache> _tempTables = new ConcurrentDictionary<string, TempTableCache>();
    #endregion Fields

    #region Logging
    private static readonly ILogger Log = LogManager.GetCurrentClassLogger();
    #endregion Logging

    #region One-time-init.
    #endregion One-time-init.
    #endregion // the private members.

    /// <summary>
    /// call this method after all connections are disposed to release underline pooled connection.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ClearConnectionPool()
    {
      // The cache is emptied before the pool is cleared, so the next AddMappedId or
      // CreateTempTable issues its create statement again on a fresh connection.
      _tempTables.Clear();
      // ClearPool only needs a connection carrying the same connection string to find its pool;
      // this new connection is never opened.
      SqlConnection.ClearPool(new SqlConnection(BrareTra.RALNOTEC.DBMigrationWizard.Models.MigrationConfig.ZalnoBexConnectionString));
    }

    #region extension methods
    #region module: get values
    /// <summary>
    /// Returns String value if IsDbNull then it will return DEFAULT value if one is sent else return NULL.
    /// </summary>
    /// <param name="reader">current datareader</param>
    /// <param name="columnName">column name you want to read</param>
    /// <param name="defaultValue">default value if IsDbNull</param>
    /// <returns>string</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string MapToString(this DbDataReader reader, string columnName, string defaultValue = null)
    {
      // Null is tested through the indexer, but the value is read with GetString, so a non-string
      // column throws rather than being converted.
      return reader[columnName] == DBNull.Value ? defaultValue : reader.GetString(reader.GetOrdinal(columnName));
    }
    /// <summary>
    /// Returns String value if IsDbNull then it will return DEFAULT value if one is sent else return NULL.
    /// </summary>
    /// <param name="row">current datarow</param>
    /// <param name="columnName">column name you want to read</param>
    /// <param name="defaultValue">default value if IsDbNull</param>
    /// <returns>string</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string MapToString(this DataRow row, string columnName, string defaultValue = null)
    {
      // A DataRow value is converted with ToString, so any non-null column type yields text.
      return row[columnName] == DBNull.Value ? defaultValue : row[columnName].ToString();
    }

    /// <summary>
    /// converts the given object to string; returns the default value when it is null or cannot be converted.
    /// </summary>
    /// <param name="str">value to convert.</param>
    /// <param name="defaultValue">value returned when no conversion is possible.</param>
    /// <returns>string</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string ToStringN(this object str, string defaultValue = null)
    {
      try
      {
        if (str != null)
          return str.ToString();
        
        return defaultValue ?? null;
      }
      catch (Exception x)
      {
        return defaultValue ?? null;
      }
    }

    /// <summary>
    /// Returns boolean value if IsDbNull then it will return DEFAULT value as false.
    /// </summary>
    /// <param name="reader">current datareader</param>
    /// <param name="columnName">column name you want to read</param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool MapToBoolean(this DbDataReader reader, string columnName)
    {
      if (!reader.HasColumn(columnName))
        return false;

      // A missing column and a DBNull value both give false; a non-boolean column makes GetBoolean
      // throw.
      return (reader[columnName] != DBNull.Value && reader.GetBoolean(reader.GetOrdinal(columnName)));
    }
    /// <summary>
    /// Returns boolean value if IsDbNull then it will return DEFAULT value as false.
    /// </summary>
    /// <param name="row">current datarow</param>
    /// <param name="columnName">column name you want to read</param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool MapToBoolean(this DataRow row, string columnName)
    {
      if (!row.HasColumn(columnName))
        return false;

      // Non-null values go through ToBool, so they need not be stored as a boolean type.
      return (row[columnName] != DBNull.Value && (row[columnName].ToBool()));
    }

    /// <summary>
    /// converts the given object to boolean; returns false when it is null or cannot be converted.
    /// </summary>
    /// <param name="str">value to convert.</param>
    /// <returns>bool</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool ToBoolN(this object str)
    {
      try
      {
        if (str != null)
          return str.ToBool();

        return false;
      }
      catch (Exception x)
      {
        return false;
      }
    }    

    /// <summary>
    /// Returns decimal value if IsDbNull then it will return DEFAULT value as 0.0
    /// </summary>
    /// <param name="reader">current datareader</param>
    /// <param name="columnName">column name you want to read</param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static decimal MapToDecimal(this DbDataReader reader, string columnName)
    {
      // DBNull maps to 0, so a null amount cannot be told apart from a stored zero.
      return reader[columnName] == DBNull.Value ? 0.0M : reader.GetDecimal(reader.GetOrdinal(columnName));
    }
    /// <summary>
    /// Returns decimal value if IsDbNull then it will return DEFAULT value as 0.0
    /// </summary>
    /// <param name="row">current datarow</param>
    /// <param name="columnName">column name you want to read</param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static decimal MapToDecimal(this DataRow row, string columnName)
    {
      return row[columnName] == DBNull.Value ? 0.0M : row[columnName].ToDecimal();
    }    

    /// <summary>
    /// parses the given object to decimal; returns 0.0 when it is null or cannot be parsed.
    /// </summary>
    /// <param name="str">value to parse.</param>
    /// <returns>decimal</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static decimal TryParseDecimalN(this object str)
    {
      try
      {
        if (str != null)
          return str.TryParseDecimal();

        return 0.0m;
      }
      catch (Exception x)
      {
        return 0.0m;
      }
    }    

    /// <summary>
    /// Returns nullable datetime value if IsDbNull then it will return DEFAULT value as NULL.
    /// </summary>
    /// <param name="reader">current datareader</param>
    /// <param name="columnName">column name you want to read</param>
    /// <param name="convertToUTC">flag to set whether or not value should be converted to it's UTC counderpart</param>
    /// <returns>DateTime?</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static DateTime? MapToNullableDateTime(this DbDataReader reader, string columnName, bool convertToUTC = true)
    {
      // By default the value is taken as local time and shifted to UTC; pass false to keep the
      // stored value as it is.
      return reader[columnName] == DBNull.Value ? (DateTime?)null : (convertToUTC ? reader.GetDateTime(reader.GetOrdinal(columnName)).ToUniversalTime() : reader.GetDateTime(reader.GetOrdinal(columnName)));
    }

    /// <summary>
    /// Returns integer value if IsDbNull then it will return DEFAULT value as 0
    /// </summary>
    /// <param name="reader">current datareader</param>
    /// <param name="columnName">column name you want to read</param>
    /// <returns></returns>
    /// <summary>
    /// The getters the row-by-row migrators read a legacy row with, by column name (the Map* above).
    /// </summary>
    public static int GetInt32(this DbDataReader reader, string columnName) => reader.MapToInteger(columnName);
    public static string GetString(this DbDataReader reader, string columnName) => reader.MapToString(columnName);
    public static bool GetBoolean(this DbDataReader reader, string columnName) => reader.MapToBoolean(columnName);
    public static decimal GetDecimal(this DbDataReader reader, string columnName) => reader.MapToDecimal(columnName);
    public static bool? GetBooleanNullable(this DbDataReader reader, string columnName) => reader[columnName] == DBNull.Value ? (bool?)null : reader.MapToBoolean(columnName);
    public static DateTime? GetDateTimeNullable(this DbDataReader reader, string columnName) => reader.MapToNullableDateTime(columnName, false);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int MapToInteger(this DbDataReader reader, string columnName)
    {
      // GetInt32 requires an int column; DBNull maps to 0, just as for decimals.
      return reader[columnName] == DBNull.Value ? 0 : reader.GetInt32(reader.GetOrdinal(columnName));
    }
    /// <summary>
    /// Returns integer value if IsDbNull then it will return DEFAULT value as 0
    /// </summary>
    /// <param name="row">current datarow</param>
    /// <param name="columnName">column name you want to read</param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int MapToInteger(this DataRow row, string columnName)
    {
      return row[columnName] == DBNull.Value ? 0 : row[columnName].ToInt();
    }    

    /// <summary>
    /// parses the given object to integer; returns 0 when it is null or cannot be parsed.
    /// </summary>
    /// <param name="str">value to parse.</param>
    /// <returns>int</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static int TryParseIntegerN(this object str)
    {
      try
      {
        if (str != null)
          return str.TryParseInteger();

        return 0;
      }
      catch (Exception x)
      {
        return 0;
      }

    }    
    #endregion  Module: get values

    #region module: sql command (query: ExecuteNonQuery)
    /// <summary>
    /// creates command.
    /// </summary>
    /// <param name="connect">current connection.</param>
    /// <param name="query">query that we are using with this command.</param>
    /// <returns>command</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static DbCommand CreateCommand(this DbConnection connect, string query)
    {
      var command = connect.CreateCommand();
      command.CommandText = query;
      return command;
    }
    /// <summary>
    /// creates dataset using command.
    /// </summary>
    /// <param name="command">command that we are using.</param>
    /// <returns>dataset</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static DataSet CreateDataSet(this DbCommand command)
    {
      var ds = new DataSet();
      // The adapter comes from the provider factory for SqlHelper.CurConnection, not from the
      // command's own connection.
      var dataAdp = DbProviderFactories.GetFactory(SqlHelper.CurConnection).CreateDataAdapter();
      dataAdp.SelectCommand = command;
      dataAdp.Fill(ds);
      return ds;
    }

    /// <summary>
    /// executes nonquery.
    /// </summary>
    /// <param name="connection">current connection.</param>
    /// <param name="query">query.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ExecuteNonQuery(this DbConnection connection, string query)
    {
      var command = connection.CreateCommand(query);
      command.ExecuteNonQuery();
    }
    #region CHANGES
    /// <summary>
    /// Returns record count of passed table name.
    /// </summary>
    /// <param name="connection">current connection.</param>
    /// <param name="tableName">table name.</param>
    /// <returns>record count</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int GetTableRecordCount(this DbConnection connection, string tableName)
    {
      // Brackets are doubled so the name stays one quoted identifier; the table is always looked
      // up in the dbo schema.
      return connection.GetRecordCount($"SELECT COUNT(*) AS COUNT FROM dbo.[{tableName.Trim().Replace("]", "]]")}]");
    }

    /// <summary>
    /// runs the given query for the given connection and returns the record count.
    /// </summary>
    /// <param name="connection">current connection.</param>
    /// <param name="query">query.</param>
    /// <returns>record count</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int GetRecordCount(this DbConnection connection, string query)
    {
      var command = connection.CreateCommand(query);
      // The cast needs the query's first column to be an int; an empty result yields null and the
      // cast throws.
      return (int)command.ExecuteScalar();
    }
    #endregion CHANGES
    #endregion module: sql command (query: ExecuteNonQuery)

    #region module: temp database and its tables.
    /// <summary>
    /// adds the given table mapping to the temp db (and creatas it if it doesnt exist).
    /// </summary>
    /// <param name="connection">currect connection</param>
    /// <param name="tableName">table name.</param>
    /// <param name="oldId">old id.</param>
    /// <param name="newId">new id.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void AddMappedId(this DbConnection connection, string tableName, int oldId, int newId)
    {
      // Name normalisation: trim, lower-case, remove "migrationmapping" and strip brackets. For
      // example "[JobMigrationMapping]" becomes "job". The same three steps run in GetMappedId and
      // CreateTempTable, so they must stay identical or the cache keys will not match.
      var tmpTemplTableName = tableName.Trim().ToLower();
      if (tmpTemplTableName.Contains("mapping"))
          tmpTemplTableName = tmpTemplTableName.Replace("migrationmapping", "");
      tmpTemplTableName = tmpTemplTableName.Replace("[","").Replace("]","");

      // The cache, not the database, decides whether a create is needed, so after
      // ClearConnectionPool the table is created again.
      if (!_tempTables.ContainsKey(tmpTemplTableName))
      {
        // The raw name is passed here; CreateTempTable normalises it again itself.
        connection.CreateTempTable(tableName);
      }
      // OldId is the primary key, so adding the same old id twice makes this insert throw.
      connection.ExecuteNonQuery($"insert into [{tmpTemplTableName}] (OldId, NewId) values ( {oldId} , {newId} )");
    }

    /// <summary>
    /// gets the mapped new id id with the given table name.
    /// </summary>
    /// <param name="connection">currect connection</param>
    /// <param name="tableName">table name.</param>
    /// <param name="oldId">old id.</param>
    /// <returns>new id</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int GetMappedId(this DbConnection connection, string tableName, int oldId)
    {
      var tmpTemplTableName = tableName.Trim().ToLower();
      if(tmpTemplTableName.Contains("mapping"))
        tmpTemplTableName = tmpTemplTableName.Replace("migrationmapping", "");
      tmpTemplTableName = tmpTemplTableName.Replace("[", "").Replace("]", "");

      // A table that was never created here gives 0 without any query, as does a missing row or a
      // failed query.
      if (GetTempTable(tmpTemplTableName) == null)
        return 0;
      try
      {
        var query = connection.CreateCommand($"select NewId from [{tmpTemplTableName}] where OldId = {oldId}");
        // ExecuteScalar returns null when no row matches, and that becomes 0.
        var newId = (int?)query.ExecuteScalar();
        return newId ?? 0;
        
      }
      catch
      {

      }
      return 0;
    }

    /// <summary>
    /// creates a temp table.
    /// </summary>
    /// <param name="connection">currect connection</param>
    /// <param name="tableName">table name to create.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CreateTempTable(this DbConnection connection, string tableName)
    {
      var tmpTemplTableName = tableName.Trim().ToLower();
      if (tmpTemplTableName.Contains("mapping"))
        tmpTemplTableName = tmpTemplTableName.Replace("migrationmapping", "");
      tmpTemplTableName = tmpTemplTableName.Replace("[", "").Replace("]", "");

      if (GetTempTable(tmpTemplTableName) != null)
        return;

      // The name is cached before the create statement runs, so if the create fails the name stays
      // cached and later calls skip creating it.
      _tempTables[tmpTemplTableName] = new TempTableCache(tmpTemplTableName);
      connection.ExecuteNonQuery($"create table if not exists [{tmpTemplTableName}] (OldId int primary key, NewId int)");      
    }

    /// <summary>
    /// gets the cached temp table with the given name.
    /// </summary>
    /// <param name="tableName">temp table name.</param>
    /// <returns>cached temp table, or null if it was not created.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static TempTableCache GetTempTable(string tableName)
    {
      TempTableCache table;
      return _tempTables.TryGetValue(tableName, out table) ? table : null;
    }
    #endregion module: temp database and its tables.
    #endregion extension methods
  }
}
