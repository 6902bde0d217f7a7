using System.Data.SqlClient;
using System.Data.Common;
using NLog;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Infrastructure;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using System;
using System.Collections.Generic;


namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    /// <summary>
    /// Migrates printers: each PA6 printer becomes a printer of its name, port, host and location,
    /// its new id kept in the migration table.
    /// </summary>
    class PrinterMigrator : BaseMigrator
    {
        /// <summary>
        /// Count of printers written during this run. Nothing in the shown code updates it.
        /// </summary>
        private int _migratedRecordCount;

        public PrinterMigrator(MigrationConfig config) : base(config, "TM_Printers")
        {
        }

        #region Migrate

        /// <summary>
        /// Perform the migration for PA6 Printers
        /// </summary>
        public override bool Migrate(IMigrationProgressHandler handler)
        {
            return MigrateTable(handler, "Printers", (sourceReader, destination) =>
            {
                var printer = GenerateModelFromDbRecord(sourceReader);
                return Insert(destination, "Printer", "DeviceId", new Dictionary<string, object>
                {
                    { "Name", printer.Name }, { "Port", printer.Port }, { "Host", printer.Host }, { "Location", printer.Location },
                    { "DateModified", printer.DateModified }, { "UserModified", printer.UserModified }
                });
            });
        }

        private Printer GenerateModelFromDbRecord(DbDataReader sourceReader)
        {
            return new Printer
            {
                Name = sourceReader.MapToString("Name"),
                Port = sourceReader.MapToString("Port"),
                Host = sourceReader.MapToString("Host"),
                Location = sourceReader.MapToString("Location"),
                DateModified = DateTime.Now,
                UserModified = SYSTEM_USER_NAME
            };
        }

        /// <summary>
        /// Extra code required to migrate/create/convert PrinterMatch data
        /// </summary>
        private PrinterMatch MigratePrinterMatch(DbDataReader sourceReader, int printerId)
        {
            // The match belongs to the printer whose id is passed. It currently returns null.
            return null;
        }

        #endregion
    }
}
