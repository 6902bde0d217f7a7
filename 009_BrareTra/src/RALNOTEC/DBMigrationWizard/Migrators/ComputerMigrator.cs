/*
 * Reads every row of the old Computers table, turns each into a Computer that keeps its old ID,
 * and saves it. Progress is reported in the 50% to 70% band. The row's authentication and
 * disconnected settings are not read; every computer gets fixed defaults. A separate static
 * mapping converts an old authentication option to the new one.
 */
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.StateHandling.DatabaseHandler.PresentationServices;
using BrareTra.RALNOTEC.DBMigrationWizard.Infrastructure;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    /// <summary>
    /// Copies workstation rows, their old IDs mapped to the new ones; in the other version this step
    /// fills the band from 50% to 70% of progress.
    /// </summary>
    internal class ComputerMigrator : BaseMigrator
    {
        public ComputerMigrator(MigrationConfig config) : base(config, "TM_Computers")
        {
        }

        public override bool Migrate(IMigrationProgressHandler handler)
        {
            string query = "SELECT * FROM Computers";
            
            IEnumerable<DbDataReader> results = Model.Database.GetRecords(Connection, query);

            handler.ModuleBasePercentage = 50;
            handler.ModuleIncrement = 20;
            // The total comes from the same query, counted separately. Each row then reports its
            // own ID against this total rather than a running index.
            int totalCount = Model.Database.GetCount(Connection, query);

            foreach (var rd in results)
            {
                Computer item = MoveComputerData(rd);

                handler.SetCurrentCount(rd.GetInt32("ID"), totalCount);

                Model.Database.Save(item);
            }

            return true;
        }

        private Computer MoveComputerData(DbDataReader rd)
        {
            // These defaults apply to every migrated computer whatever the old row held: automatic
            // local authentication and no disconnected option.
            PAAuthenticationOption authOption = PAAuthenticationOption.AutomaticLocal;
            PADisconnectedOption discOption = PADisconnectedOption.None;

            // LastTransaction is read as nullable, so a computer with no recorded transaction
            // keeps null.
            Computer c = new Computer()
            {
                ID = rd.GetInt32("ID"),
                AuthenticationID = authOption,
                CardNumber = rd.GetString("CardNumber"),
                DisconnectedID = discOption,
                EmployeeID = rd.GetString("EmployeeID"),
                LastTransaction = rd.GetDateTimeNullable("LastTransaction"),
                Location = rd.GetString("Location"),
                LoggingID = rd.GetInt32("LoggingID"),
                Name = rd.GetString("Name"),
                PIN = rd.GetString("PIN"),
                SequenceNumber = rd.GetString("SequenceNumber"),
            };

            return c;
        }

        /// <summary>
        /// Maps an old authentication option to the new one. For example, CardSwipe becomes
        /// CardReader and Password becomes PINPassword. PIN shares its case with UnifiedLogin, so
        /// both become NetworkServer.
        /// </summary>
        internal static PAAuthenticationOption Move(PA6AuthenticationOption oldOption)
        {
            switch (oldOption)
            {
                case PA6AuthenticationOption.None:
                    return PAAuthenticationOption.AutomaticLocal;
                case PA6AuthenticationOption.CardSwipe:
                    return PAAuthenticationOption.CardReader;
                case PA6AuthenticationOption.IntegratedWindows:
                    return PAAuthenticationOption.NetworkLocal;
                case PA6AuthenticationOption.Password:
                    return PAAuthenticationOption.PINPassword;
                //dont think PIN is valid in PA6
                case PA6AuthenticationOption.PIN:
                case PA6AuthenticationOption.UnifiedLogin:
                    return PAAuthenticationOption.NetworkServer;
                // None and any value not listed, such as an out-of-range integer cast to the enum,
                // both become AutomaticLocal.
                default:
                    return PAAuthenticationOption.AutomaticLocal;
            }
        }
    }
}
