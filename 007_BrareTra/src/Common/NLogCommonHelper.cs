/*
 * Records the module name, executable name and an absolute root directory at startup, and builds
 * from them a Logs folder path and an NLog layout string for daily log files. InitializeLogging
 * must run before LogsDir is read, because the root path stays null until then.
 */
using System;
using System.IO;
using NLog;
using NLog.Config;
using NLog.Fluent;
using NLog.Layouts;
using NLog.Targets;

namespace BrareTra.Common
{
    internal abstract class NLogCommonHelper
    {
        private static string _rootDirPath;
        static string _exeName;
        private static string _moduleName;
        private static EventHandler<LoggingConfigurationReloadedEventArgs> _configurationReloadedHandler;

        static NLogCommonHelper()
        {
            _configurationReloadedHandler = LogFactoryOnConfigurationReloaded;
        }

        public static string LogsDir
        {
            // Path.Combine throws ArgumentNullException if InitializeLogging has not set the root
            // path yet.
            get { return Path.Combine(_rootDirPath, "Logs"); }
        }

        public static void InitializeLogging(string moduleName, string startPath = null)
        {
            // Only initialize once
            if (_moduleName != null && moduleName != null)
                return;

            if (startPath == null)
            {
                // Element 0 of the command-line arguments is the program path, and its directory
                // becomes the root.
                _exeName = System.Environment.GetCommandLineArgs()[0];
                startPath = Path.GetDirectoryName(_exeName);
            }
            else
            {
                _exeName = moduleName;
            }


            _moduleName = moduleName;
            _rootDirPath = Path.GetFullPath(startPath);
        }

        static void LogFactoryOnConfigurationReloaded(object sender, LoggingConfigurationReloadedEventArgs args)
        {
        }

        private static string GetLogFilePath(string processName = null)
        {
            if (processName == null)
                processName = _exeName;

            // Doubled braces produce literal braces, so for processName "svc" the result is
            // ${configsetting:HostedDir:item=GlobalLogFilePath}/${shortdate}_svc.log, which NLog
            // expands into one file per day.
            return
                $"${{configsetting:HostedDir:item=GlobalLogFilePath}}/${{shortdate}}_{processName}.log";
        }
    }
}
