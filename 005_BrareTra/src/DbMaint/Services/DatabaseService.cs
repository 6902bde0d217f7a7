using System;
using System.Data.SQLite;
using System.IO;
using System.Windows;
using BrareTra.RALNOTEC.Common;
using DbMaint.Models;
using DbMaint.UI;

namespace DbMaint.Services;

/// <summary>
/// Database maintenance on the BrareTra database (SQLite here): connects, creates it from the
/// schema script the data layer ships (BrareTra.sql), keeps its version in user_version, and
/// saves the connection file the programs read.
/// </summary>
internal class DatabaseService : IDatabaseService
{
    /// <summary>
    /// Version of the schema in BrareTra.sql.
    /// </summary>
    public const int RequiredVersion = 1;

    private readonly IMessageService _messageService;

    public DatabaseService(IMessageService messageService)
    {
        _messageService = messageService;
    }

    public bool CanConnect(DatabaseConfig config)
    {
        try
        {
            // Any exception while opening counts as no connection, and the connection is disposed
            // at once.
            using (var connection = Open(config))
                return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public bool DatabaseExists(DatabaseConfig config)
    {
        // This checks only that the file is there; an empty file, or one holding other tables,
        // still counts.
        return File.Exists(config.DatabaseFile);
    }

    public bool IsCurrentVersion(DatabaseConfig config)
    {
        int current, required;
        GetDatabaseVersion(config, out current, out required);
        // A new SQLite file reads user_version 0, so with RequiredVersion 1 it is not current
        // until it is stamped; a higher version also counts as current.
        return current >= required;
    }

    public bool NeedsUpgrade(DatabaseConfig config)
    {
        // True only for a file that has tables but an older version; a database without tables
        // needs creating, not upgrading.
        return HasSchema(config) && !IsCurrentVersion(config);
    }

    public bool DropDatabase(DatabaseConfig config, bool confirm = true)
    {
        if (!DatabaseExists(config))
            return false;
        // Asks only when confirm is true, and any answer but Yes keeps the file.
        if (confirm && _messageService.ShowMessage("Delete the database " + config.DatabaseName + "?", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            return false;
        // Pooled connections keep the file open, so the pools are cleared before the file is
        // deleted.
        SQLiteConnection.ClearAllPools();
        File.Delete(config.DatabaseFile);
        return true;
    }

    public bool SaveConnectionInfo(DatabaseConfig config)
    {
        Directory.CreateDirectory(config.ConnectPath);
        var info = new ConnectionInfo { ConnectionString = config.ConnectionString, ProviderName = DatabaseConfig.ProviderName };
        // The file is saved as pa7connect.xml inside ConnectPath, which is created first if it
        // does not exist.
        return info.Save(Path.Combine(config.ConnectPath, "pa7connect.xml"));
    }

    public bool IsValidDatabase(DatabaseConfig config)
    {
        return CanConnect(config) && HasSchema(config);
    }

    public bool HasSchema(DatabaseConfig config)
    {
        if (!CanConnect(config))
            return false;
        // Counts the user tables, leaving out SQLite's own internal ones; a single table is enough
        // to count as a schema.
        using (var connection = Open(config))
        using (var command = new SQLiteCommand("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%'", connection))
            return Convert.ToInt32(command.ExecuteScalar()) > 0;
    }

    public void GetDatabaseVersion(DatabaseConfig config, out int currentVersion, out int requiredVersion)
    {
        requiredVersion = RequiredVersion;
        using (var connection = Open(config))
        using (var command = new SQLiteCommand("PRAGMA user_version", connection))
            currentVersion = Convert.ToInt32(command.ExecuteScalar());
    }

    public bool UpgradeDatabase(DatabaseConfig config, out int upgradedTo)
    {
        int current, required;
        GetDatabaseVersion(config, out current, out required);
        // upgradedTo starts at the current version and stays there if either step fails. For
        // example, a file with tables at version 0 skips the script, is stamped to 1, and reports
        // 1.
        upgradedTo = current;
        // Version 1 is the whole schema of BrareTra.sql: a database holding those tables is
        // stamped, an empty one gets the script.
        if (!HasSchema(config) && !RunScript(config, File.ReadAllText(SchemaScriptPath)))
            return false;
        if (!RunScript(config, "PRAGMA user_version = " + required, null, false))
            return false;
        upgradedTo = required;
        return true;
    }

    public bool CreateDatabase(DatabaseConfig config, bool saveConnectionInfo = true)
    {
        if (DatabaseExists(config))
            return false;
        // Creates the folder that ServerName names, then the empty database file.
        Directory.CreateDirectory(config.ServerName);
        SQLiteConnection.CreateFile(config.DatabaseFile);
        // If the script or the version stamp fails, the method returns false without saving the
        // connection file; passing saveConnectionInfo as false skips the save even on success.
        if (!RunScript(config, File.ReadAllText(SchemaScriptPath)) ||
            !RunScript(config, "PRAGMA user_version = " + RequiredVersion, null, false))
            return false;
        return !saveConnectionInfo || SaveConnectionInfo(config);
    }

    public bool ChangePassword(DatabaseConfig config, DatabaseCredentials credentials)
    {
        // SQLite has no server logins: the login is the one the connection file names.
        if (!TestCredentials(config, credentials))
            return false;
        // TestCredentials succeeds whenever the database opens; after that, the login and password
        // are copied into the config and written to the connection file.
        config.LoginName = credentials.LoginName;
        config.Password = credentials.Password;
        return SaveConnectionInfo(config);
    }

    public bool TestCredentials(DatabaseConfig config, DatabaseCredentials credentials)
    {
        return CanConnect(config);
    }

    public bool RunScript(DatabaseConfig config, string script, DatabaseCredentials credentials = null, bool useTransaction = true)
    {
        try
        {
            // With useTransaction, the whole script commits at once, or it is rolled back when the
            // transaction is disposed without a Commit.
            using (var connection = Open(config))
            using (var transaction = useTransaction ? connection.BeginTransaction() : null)
            using (var command = new SQLiteCommand(script, connection, transaction))
            {
                command.ExecuteNonQuery();
                transaction?.Commit();
                return true;
            }
        }
        catch (SQLiteException)
        {
            // Only SQLite errors become false; other exception types reach the caller.
            return false;
        }
    }

    private static string SchemaScriptPath
    {
        // The path is resolved from the application's base folder, so BrareTra.sql must sit beside
        // the program, and a missing file makes ReadAllText throw.
        get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrareTra.sql"); }
    }

    private static SQLiteConnection Open(DatabaseConfig config)
    {
        // The caller owns the opened connection and has to dispose it.
        var connection = new SQLiteConnection(config.ConnectionString);
        connection.Open();
        return connection;
    }
}
