using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using NLog;

namespace BrareTra.Common.Engines
{
    /// <summary>
    /// Where the installation keeps its database connection.
    /// </summary>
    internal static class PA7Paths
    {
        /// <summary>
        /// The folder of the connection file (pa7connect.xml): the one the command line names (-p),
        /// else the installer's %ProgramData%\BrareTra Infinite\paidbmaint.
        /// </summary>
        public static string ConnectPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BrareTra Infinite", "paidbmaint");

        /// <summary>
        /// The installation is complete once its connection file is saved.
        /// </summary>
        public static bool InstallationComplete
        {
            get { return File.Exists(Path.Combine(ConnectPath, "pa7connect.xml")); }
        }
    }

    /// <summary>
    /// What the user chose on the wizard's pages.
    /// </summary>
    internal class UserOption
    {
        public static UserOption Instance { get; } = new UserOption();

        /// <summary>
        /// Open BrareTra (the admin site) when the wizard is done.
        /// </summary>
        public bool LaunchApplication { get; set; }
    }

    internal static class BaseProgram
    {
        /// <summary>
        /// True when Windows waits for a restart (its Windows Update flag), before which the admin
        /// site doesn't run on the changed database.
        /// </summary>
        public static bool GetRebootOption()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsUpdate\Auto Update\RebootRequired"))
                return key != null;
        }

        /// <summary>
        /// Opens the admin site of this server in the browser, unless a restart comes first.
        /// </summary>
        public static void LaunchRALNOTEC(bool rebootPending)
        {
            if (!rebootPending)
                Process.Start("http://" + Environment.MachineName + "/");
        }
    }
}

namespace BrareTra.Common.Engines.Diagnostics
{
    /// <summary>
    /// The wizard's log.
    /// </summary>
    internal class CurrentLogger
    {
        private static readonly ILogger Logger = LogManager.GetLogger("DBConnectionWizard");

        public static CurrentLogger Instance { get; } = new CurrentLogger();

        public void LogEntry(string entry)
        {
            Logger.Info(entry);
        }
    }
}
