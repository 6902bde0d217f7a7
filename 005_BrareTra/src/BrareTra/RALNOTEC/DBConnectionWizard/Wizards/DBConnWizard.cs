using System;
using System.Windows;
using BrareTra.RALNOTEC.DBConnectionWizard.Models;
using BrareTra.RALNOTEC.DBConnectionWizard.Services;
using DbMaint.UI;

namespace BrareTra.RALNOTEC.DBConnectionWizard.Wizards
{
    /// <summary>
    /// The interactive wizard (the tool started without the installer's -i): the database it works
    /// on, what it found out about it, and its exit.
    /// </summary>
    internal class DBConnWizard
    {
        public static DatabaseSettings Settings { get; set; } = new DatabaseSettings();

        public static DatabaseManager Database { get; } = new DatabaseManager(new MessageService());

        /// <summary>
        /// The database's schema is older than this version's.
        /// </summary>
        public static bool UpgradesAvailable { get; set; }

        public static bool PerformingUpgrade { get; set; }

        public static bool UpgradePAandDB { get; set; }

        /// <summary>
        /// What the wizard still has to do when it exits.
        /// </summary>
        public static ExitFlag ExitFlag { get; set; }

        /// <summary>
        /// Ends the wizard: closes its window, which ends the program.
        /// </summary>
        public void ExitSafely()
        {
            Application.Current.MainWindow?.Close();
        }
    }

    [Flags]
    internal enum ExitFlag
    {
        NoFlags = 0,
        /// <summary>Windows must restart before the programs start on the changed database.</summary>
        Reboot = 1
    }
}
