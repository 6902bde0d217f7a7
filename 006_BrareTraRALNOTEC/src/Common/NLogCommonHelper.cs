/*
 * Holds static NLog logging state for the whole process: an assembly name, a start path, a logs
 * directory, and a delegate typed for NLog's configuration-reloaded event. Because every member is
 * static, all callers share this state.
 */
using NLog;
using NLog.Config;
using System;
using System.Reflection;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Common NLog helper for standard logging of all app events to text files using NLog
    /// </summary>
    internal abstract class NLogCommonHelper
    {
 
        private static string AssemblyName;

        private static string StartPath;

        private static string LogsDirectory;

        /// <summary>
        /// One delegate instance wrapping OnConfigurationReloaded is built when the class loads and
        /// is shared by every caller.
        /// </summary>
        private static System.EventHandler<NLog.Config.LoggingConfigurationReloadedEventArgs> ConfigurationReloaded = new System.EventHandler<NLog.Config.LoggingConfigurationReloadedEventArgs>(OnConfigurationReloaded);

        public static string LogsDir
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// startPath defaults to null, as it does in SetupLogFolder.
        /// </summary>
        public static void InitializeLogging(string moduleName, string startPath = null)
        {
        }

        private static void OnConfigurationReloaded(object sender, LoggingConfigurationReloadedEventArgs e)
        {
        }

        private static string SetupLogFolder(string startPath = null)
        {
            return null;
        }
    }
}
