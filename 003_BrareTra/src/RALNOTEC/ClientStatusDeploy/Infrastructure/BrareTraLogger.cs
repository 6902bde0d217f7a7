using System.IO;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace BrareTra.RALNOTEC.Logging
{
    /// <summary>
    /// Sets up NLog for a desktop tool: one log file per run name in the given folder.
    /// </summary>
    public static class BrareTraLogger
    {
        private static bool _initialized;

        public static void Initialize(string logsFolder, string name)
        {
            Directory.CreateDirectory(logsFolder);
            var config = new LoggingConfiguration();
            var file = new FileTarget(name) { FileName = Path.Combine(logsFolder, name + ".log") };
            config.AddRuleForAllLevels(file);
            LogManager.Configuration = config;
            _initialized = true;
        }

        public static bool IsInitialized() { return _initialized; }

        public static void Flush() { LogManager.Flush(); }

        public static void Shutdown()
        {
            LogManager.Shutdown();
            _initialized = false;
        }
    }

    /// <summary>
    /// Kinds of entries written to the Windows event log.
    /// </summary>
    public enum BrareTraEventLogTypes
    {
        Message,
        Warning,
        Error
    }
}

namespace BrareTra.RALNOTEC.Library.BrareTraLog
{
    using System.Diagnostics;
    using BrareTra.RALNOTEC.Logging;

    /// <summary>
    /// Writes an entry to the Windows event log under the given system's source.
    /// </summary>
    public static class BrareTraEventLog
    {
        public static void WriteToLog(string system, string message, BrareTraEventLogTypes type)
        {
            var entryType = type == BrareTraEventLogTypes.Error ? EventLogEntryType.Error
                : type == BrareTraEventLogTypes.Warning ? EventLogEntryType.Warning : EventLogEntryType.Information;
            EventLog.WriteEntry(system, message, entryType);
        }
    }
}

namespace BrareTra.RALNOTEC.Tools
{
    public static class Consts
    {
        public static class Systems
        {
            public const string ClientStatus = "BrareTra Client Status";
        }
    }
}

namespace BrareTra.Common
{
    using System.Reflection;

    public static class Utilities
    {
        /// <summary>
        /// Version of the program that is running, e.g. "7.2.0.0".
        /// </summary>
        public static string GetExecutingVersion()
        {
            return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version.ToString();
        }
    }
}
