using System.IO;
using System.Security;

namespace DbMaint.Models;

/// <summary>
/// Where the BrareTra database is and how to reach it. The database runs on SQLite here: the
/// server is the folder that holds the database file, which is named after the database.
/// </summary>
internal class DatabaseConfig
{
    public const string ProviderName = "System.Data.SQLite";

    public string ServerName { get; set; }

    public string DatabaseName { get; set; }

    public string LoginName { get; set; }

    public SecureString Password { get; set; }

    public bool UseWindowsAuth { get; set; }

    /// <summary>
    /// Folder of the connection file (pa7connect.xml) the BrareTra programs read.
    /// </summary>
    public string ConnectPath { get; set; }

    public string DatabaseFile
    {
        get { return Path.Combine(ServerName ?? "", (DatabaseName ?? "") + ".db"); }
    }

    public string ConnectionString
    {
        get { return "Data Source=" + DatabaseFile + ";FailIfMissing=True"; }
    }
}

/// <summary>
/// A login and password to act on the database with.
/// </summary>
internal class DatabaseCredentials
{
    public string LoginName { get; set; }

    public SecureString Password { get; set; }
}
