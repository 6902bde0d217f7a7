namespace BrareTra.RALNOTEC.Common
{
  using System;
  using System.IO;
  using DatabaseContext;
  using NLog;
  using NLog.Config;
  using NLog.Targets;
  using BrareTra.RALNOTEC.Common.DatabaseContext;

  /// <summary>
  /// NLog feature  common seting
  /// </summary>
  internal abstract class NLogCommonHelper
  {
    /// 
    /// all private members enumerated for easy tracking.
    /// 
    #region all the private members.
    #region Fields.
    private static string _mNetworkFolder;
    private static string _mDfltlog;
    private static string _mLogDir;
    private static EventHandler<LoggingConfigurationReloadedEventArgs> _configurationReloadedHandler;
    #endregion Fields

    #region Logging
    #endregion Logging

    #region One-time-init.
    static NLogCommonHelper()
    {
      _configurationReloadedHandler = ConfigurationReloaded;
    }
    #endregion One-time-init.
    #endregion // the private members.

    /// <summary>
    /// Gets the logs dir.
    /// </summary>
    /// <value>
    /// The logs dir.
    /// </value>
    public static string LogsDir
    {
      get
      {
        return _mLogDir;
      }
    }
    /// <summary>
    /// Initializes the logging.
    /// </summary>
    /// <param name="moduleName">Name of the module.</param>
    /// <param name="startPath">The start path.</param>
    public static void InitializeLogging(string moduleName, string startPath = null)
    {
      // Default path: the system drive root, then braretra\logs\<module>, for example
      // C:\braretra\logs\Migration.
      _mLogDir = Path.Combine(startPath ?? Path.GetPathRoot(Environment.SystemDirectory), "braretra", "logs", moduleName);
      // CreateDirectory does nothing when the folder already exists.
      Directory.CreateDirectory(_mLogDir);      
      // Removing the handler before adding it keeps repeated calls from subscribing it twice.
      LogManager.ConfigurationReloaded -= _configurationReloadedHandler;
      LogManager.ConfigurationReloaded += _configurationReloadedHandler;
    }

    /// <summary>
    /// Configurations the reloaded.
    /// </summary>
    /// <param name="s">The s.</param>
    /// <param name="loggingConfigurationReloadedEventArgs">The <see cref="NLog.Config.LoggingConfigurationReloadedEventArgs"/> instance containing the event data.</param>
    private static void ConfigurationReloaded(object s, LoggingConfigurationReloadedEventArgs loggingConfigurationReloadedEventArgs)
    {
      if (_mLogDir == null || LogManager.Configuration == null) return;
      // After each reload the logDir variable is set again, so the configured targets keep writing
      // to this folder.
      LogManager.Configuration.Variables["logDir"] = _mLogDir;            
    }

    /// <summary>
    /// Gets the default logfile.
    /// </summary>
    /// <param name="moduleName">Name of the module.</param>
    /// <returns></returns>
    private static string GetDefaultLogfile(string moduleName, string startPath = null)
    {
      // An initialised LogsDir takes precedence, and then moduleName and startPath have no effect
      // on the folder.
      var logsDir = LogsDir ?? Path.Combine(startPath ?? Path.GetPathRoot(Environment.SystemDirectory), "braretra", "logs", moduleName);
      // One file per day, for example Migration_20240131.txt.
      return Path.Combine(logsDir, $"{moduleName}_{DateTime.Today.ToString("yyyyMMdd")}.txt");
    }
  }
}
