using System;
using System.Net;
using System.Security;
using System.ServiceProcess;
using BrareTra.Common.Engines.Diagnostics;
using BrareTra.RALNOTEC.DBConnectionWizard.Wizards;
using DbMaint.Models;

namespace BrareTra.Setup.Engines
{
    /// <summary>
    /// The monitoring service (the release service, which monitors the print spooler; installed as
    /// FenvoVoSvc) keeps the database open: it is stopped while the database password changes.
    /// </summary>
    internal static class ServiceEngine
    {
        public const string MonitoringServiceName = "FenvoVoSvc";

        public static bool StopMonitoringService()
        {
            return Control(ServiceControllerStatus.Stopped, service => service.Stop());
        }

        /// <summary>
        /// Starts the service again, on its program as installed (this version installs no other
        /// program to put in its place).
        /// </summary>
        public static bool ReplaceMonitoringServiceExe_And_Start()
        {
            return Control(ServiceControllerStatus.Running, service => service.Start());
        }

        /// <summary>
        /// Brings the service to the status; a service not installed on this machine has nothing to
        /// stop or start.
        /// </summary>
        private static bool Control(ServiceControllerStatus status, Action<ServiceController> action)
        {
            using (var service = new ServiceController(MonitoringServiceName))
            {
                try
                {
                    if (service.Status == status)
                        return true;
                }
                catch (InvalidOperationException)
                {
                    return true;
                }
                try
                {
                    action(service);
                    service.WaitForStatus(status, TimeSpan.FromMinutes(1));
                    return true;
                }
                catch (Exception e) when (e is InvalidOperationException || e is System.ServiceProcess.TimeoutException)
                {
                    CurrentLogger.Instance.LogEntry(string.Format("{0} did not reach {1}: {2}", MonitoringServiceName, status, e.Message));
                    return false;
                }
            }
        }
    }

    /// <summary>
    /// The database steps of the interactive wizard, on the database it works on.
    /// </summary>
    internal static class DatabaseOps
    {
        /// <summary>
        /// Changes the password of the database login and saves the connection file.
        /// </summary>
        public static bool ChangeDatabasePassword(SecureString password)
        {
            return DBConnWizard.Database.ChangePassword(DBConnWizard.Settings, new DatabaseCredentials { LoginName = DBConnWizard.Settings.LoginName, Password = password });
        }

        /// <summary>
        /// Brings the database's schema to this version's (the UpgradeHDB page).
        /// </summary>
        public static bool UpgradeDatabase()
        {
            int upgradedTo;
            return DBConnWizard.Database.UpgradeDatabase(DBConnWizard.Settings, out upgradedTo);
        }
    }

    /// <summary>
    /// Keeps the database password the programs connect with in the connection file.
    /// </summary>
    internal static class UpdateSysInfoHelper
    {
        /// <summary>
        /// The database password as it is before the upgrade.
        /// </summary>
        public static void SetPAPassword(string password)
        {
            DBConnWizard.Settings.Password = new NetworkCredential("", password).SecurePassword;
        }

        public static bool UpdateDatabasePasswordCipherText_During_Install(SecureString password)
        {
            return SavePassword(password);
        }

        public static bool UpdateDatabasePasswordCipherText_During_Upgrade(SecureString password)
        {
            return SavePassword(password);
        }

        private static bool SavePassword(SecureString password)
        {
            DBConnWizard.Settings.Password = password;
            return DBConnWizard.Database.SaveConnectionInfo(DBConnWizard.Settings);
        }
    }
}
