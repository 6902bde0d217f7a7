/*
 * Declares the database maintenance operations, each aimed at the target described by a
 * DatabaseConfig, most reporting their outcome as a bool.
 */
using DbMaint.Models;

namespace DbMaint.Services;

internal interface IDatabaseService
{
    bool CanConnect(DatabaseConfig config);

    bool DatabaseExists(DatabaseConfig config);

    bool IsCurrentVersion(DatabaseConfig config);

    bool NeedsUpgrade(DatabaseConfig config);

    bool DropDatabase(DatabaseConfig config, bool confirm = true);

    bool SaveConnectionInfo(DatabaseConfig config);

    bool IsValidDatabase(DatabaseConfig config);

    bool HasSchema(DatabaseConfig config);

    /// <summary>
    /// Gives the existing version and the required version together through out parameters, with no
    /// success flag.
    /// </summary>
    void GetDatabaseVersion(DatabaseConfig config, out int currentVersion, out int requiredVersion);

    /// <summary>
    /// Besides the success flag, upgradedTo receives the version the upgrade reached.
    /// </summary>
    bool UpgradeDatabase(DatabaseConfig config, out int upgradedTo);

    bool CreateDatabase(DatabaseConfig config, bool saveConnectionInfo = true);

    bool ChangePassword(DatabaseConfig config, DatabaseCredentials credentials);

    bool TestCredentials(DatabaseConfig config, DatabaseCredentials credentials);

    /// <summary>
    /// The script runs inside a transaction unless useTransaction is passed as false.
    /// </summary>
    bool RunScript(DatabaseConfig config, string script, DatabaseCredentials credentials = null, bool useTransaction = true);
}
