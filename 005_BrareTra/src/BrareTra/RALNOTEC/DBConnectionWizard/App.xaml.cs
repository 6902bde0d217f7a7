/*
 * Starts the application: reads the command line into DatabaseSettings and either opens the wizard
 * window or, when run with -i, does the database step without the wizard and exits with a code.
 * LoadSettings reads the flags; when no -s is given, it takes the server folder and database name
 * from the SQLite data source in the saved connection file. The installer path checks for another
 * running copy, then either creates the database or runs a chain of checks: the database exists, a
 * connection works, an optional upgrade, the schema is present, and the connection is saved. Each
 * failing step stores its ErrorEventId in ERROR_EVENT_ID, and the event log entry and the message
 * box report that value.
 */
using BrareTra.Common.Engines;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DBConnectionWizard.Wizards;
using BrareTra.RALNOTEC.DBConnectionWizard.Infrastructure;
using BrareTra.RALNOTEC.DBConnectionWizard.Models;
using DbMaint.Models;
using DbMaint.Services;
using DbMaint.UI;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;

namespace BrareTra.RALNOTEC.DBConnectionWizard
{
  public partial class App : Application
  {
    /// <summary>
    /// Set by whichever step fails just before its number is returned, so it only has meaning when
    /// the result is not 0.
    /// </summary>
    private ErrorEventId ERROR_EVENT_ID;
    private bool _deleteFolderOnExit;

    private readonly IDatabaseService _databaseService = new DatabaseService(new MessageService());

    public static string ProductName => "BrareTra Database Wizard";

    protected override void OnExit(ExitEventArgs e)
    {
    }

    /// <summary>
    /// Does what the command line asks (the installer's -create, -existing or -upgrade) and
    /// ends with 0 or the ErrorEventId of the failure as exit code. Started without -i, the
    /// wizard's window asks instead.
    /// </summary>
    protected override void OnStartup(StartupEventArgs e)
    {
      base.OnStartup(e);
      App.StartupMode mode;
      DatabaseSettings settings = LoadSettings(GetCommandLineArguments(), out mode);
      if (!settings.FromInstaller)
      {
        DBConnWizard.Settings = settings;
        new MainWindow().Show();
        return;
      }
      int result;
      // The count includes this process, so a value above 1 means another copy with the same
      // process name is running.
      if (CountRunningInstances() > 1)
      {
        ERROR_EVENT_ID = ErrorEventId.AlreadyRunning;
        result = (int)ERROR_EVENT_ID;
      }
      else if (settings.Action == MaintenanceAction.CreateDatabase)
      {
        result = _databaseService.CreateDatabase(settings) ? 0 : (int)(ERROR_EVENT_ID = ErrorEventId.CreateDatabaseFailed);
      }
      else
      {
        // Each later step runs only while result is still 0, so the first failure's id becomes
        // both the exit code and the reported ERROR_EVENT_ID.
        result = CheckDatabase(settings);
        if (result == 0)
          result = CheckConnection(settings);
        if (result == 0 && mode == App.StartupMode.UpgradeDatabase)
        {
          int upgradedTo;
          // A database that needs no upgrade is not a failure, and upgrading is only tried when
          // -upgrade set the mode.
          if (_databaseService.NeedsUpgrade(settings) && !_databaseService.UpgradeDatabase(settings, out upgradedTo))
            result = (int)(ERROR_EVENT_ID = ErrorEventId.UpgradeFailed);
        }
        if (result == 0)
          result = CheckSchema(settings);
        // In upgrade mode the connection info is not saved again.
        if (result == 0 && mode != App.StartupMode.UpgradeDatabase && !_databaseService.SaveConnectionInfo(settings))
          result = (int)(ERROR_EVENT_ID = ErrorEventId.SaveConnectionFailed);
      }

      if (result != 0)
        WriteErrorEvent(settings);
      if (!settings.Quiet)
        MessageBox.Show(result == 0 ? "The database " + settings.DatabaseName + " is ready." : "The database step failed: " + ERROR_EVENT_ID + ".", ProductName);
      // The result becomes the process exit code that the installer reads.
      Shutdown(result);
    }

    private void WriteErrorEvent(DatabaseSettings settings = null)
    {
      try
      {
        // The enum's number doubles as the event id, and settings may be null because of the
        // default argument.
        EventLog.WriteEntry(ProductName, string.Format("{0}: database {1} on {2}", ERROR_EVENT_ID, settings?.DatabaseName, settings?.ServerName), EventLogEntryType.Error, (int)ERROR_EVENT_ID);
      }
      catch (Exception)
      {
        // no event source (not installed): the exit code still tells the installer
      }
    }

    private int CheckConnection(
      DatabaseSettings settings)
    {
      if (_databaseService.CanConnect(settings))
        return 0;
      ERROR_EVENT_ID = ErrorEventId.ConnectionFailed;
      return (int)ERROR_EVENT_ID;
    }

    private int CheckDatabase(
      DatabaseSettings settings)
    {
      if (_databaseService.DatabaseExists(settings))
        return 0;
      ERROR_EVENT_ID = ErrorEventId.DatabaseNotFound;
      return (int)ERROR_EVENT_ID;
    }

    private int CheckSchema(
      DatabaseSettings settings)
    {
      if (_databaseService.HasSchema(settings))
        return 0;
      ERROR_EVENT_ID = ErrorEventId.SchemaNotFound;
      return (int)ERROR_EVENT_ID;
    }

    private int CountRunningInstances() => Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length;

    private List<string> GetCommandLineArguments()
    {
      int count;
      // The call returns one memory block of string pointers, and pointer i is read at offset i *
      // IntPtr.Size; the finally block frees the block even if marshalling throws.
      IntPtr argv = NativeMethods.CommandLineToArgvW(Environment.CommandLine, out count);
      var args = new List<string>();
      try
      {
        // the first one is the program itself
        for (int i = 1; i < count; i++)
          args.Add(Marshal.PtrToStringUni(Marshal.ReadIntPtr(argv, i * IntPtr.Size)));
      }
      finally
      {
        NativeMethods.LocalFree(argv);
      }
      return args;
    }

    private DatabaseSettings LoadSettings(
      List<string> args,
      out App.StartupMode mode)
    {
      mode = App.StartupMode.Normal;
      var settings = new DatabaseSettings { Action = MaintenanceAction.ChangeConnection, DatabaseName = "PAINFINITE" };
      // Flags that take a value skip it with i++, for example "-i -q -d Foo" gives FromInstaller,
      // Quiet and DatabaseName Foo. Unknown arguments are ignored, and a value flag given last
      // gets null.
      for (int i = 0; i < args.Count; i++)
      {
        string value = i + 1 < args.Count ? args[i + 1] : null;
        switch (args[i])
        {
          case "-create": settings.Action = MaintenanceAction.CreateDatabase; break;
          case "-existing": settings.Action = MaintenanceAction.ChangeConnection; break;
          // Only -upgrade sets mode, so a later -create or -existing changes Action but leaves
          // mode at UpgradeDatabase.
          case "-upgrade": settings.Action = MaintenanceAction.UpgradeDatabase; mode = App.StartupMode.UpgradeDatabase; break;
          case "-i": settings.FromInstaller = true; break;
          case "-q": settings.Quiet = true; break;
          case "-s": settings.ServerName = value; i++; break;
          case "-d": settings.DatabaseName = value; i++; break;
          case "-lu": settings.LoginName = value; i++; break;
          // A missing value gives an empty password rather than an exception.
          case "-lp":
            settings.Password = new System.Security.SecureString();
            foreach (char c in value ?? "")
              settings.Password.AppendChar(c);
            i++;
            break;
          case "-p": settings.ConnectPath = value; i++; break;
        }
      }

      // The wizard's window works on the installation's connection folder.
      if (!settings.FromInstaller)
        settings.ConnectPath = PA7Paths.ConnectPath = settings.ConnectPath ?? PA7Paths.ConnectPath;
      // Without a server the database is the one the saved connection file names, else the
      // connection folder holds it.
      var saved = new ConnectionInfo();
      // This runs only when no -s was given and the file loads; otherwise the defaults stay.
      if (settings.ServerName == null && settings.ConnectPath != null && saved.Load(Path.Combine(settings.ConnectPath, "pa7connect.xml")))
      {
        // For example, a data source of C:\Data\X.db gives the server C:\Data and the database X.
        string file = new SQLiteConnectionStringBuilder(saved.ConnectionString).DataSource;
        settings.ServerName = Path.GetDirectoryName(file);
        settings.DatabaseName = Path.GetFileNameWithoutExtension(file);
      }
      // Still without a server, the connection folder itself is used.
      settings.ServerName = settings.ServerName ?? settings.ConnectPath;
      return settings;
    }

    private static class NativeMethods
    {
      [DllImport("shell32.dll", EntryPoint = "CommandLineToArgvW", SetLastError = true)]
      public static extern IntPtr CommandLineToArgvW(
        [MarshalAs(UnmanagedType.LPWStr), In] string commandLine,
        out int argumentCount);

      [DllImport("kernel32.dll", EntryPoint = "LocalFree")]
      public static extern IntPtr LocalFree([In] IntPtr memory);
    }

    internal enum StartupMode
    {
      Normal,
      UpgradeDatabase = 6,
    }
  }
}
