using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    /// <summary>
    /// Migrates users: each PA6 user becomes a user of the new database (inactive until it is given a
    /// licence), its new id kept in the migration table. PA6's own PIN passwords can't be read, so the
    /// password set on the wizard's password page becomes every migrated user's PIN password.
    /// </summary>
    class UserMigrator : BaseMigrator
    {
        public UserMigrator(MigrationConfig config) : base(config, "TM_Users")
        {
        }

        #region Public Override

        /// <summary>
        /// Perform the migration for PA6 Users
        /// </summary>
        public override bool Migrate(IMigrationProgressHandler handler)
        {
            return MigrateTable(handler, "Users", (sourceReader, destination) => Insert(destination, FromUserDataReader(sourceReader)));
        }

        #endregion

        #region Privates
        /// <summary>
        /// Extract User from a data reader row.
        /// </summary>
        private User FromUserDataReader(DbDataReader dataReader)
        {
            string name = Convert.ToString(dataReader["Name"]);
            return new User
            {
                CompanyId = 1,
                UserName = name,
                NetworkName = name,
                DisplayName = name,
                PIN = Text(dataReader, "PIN"),
                CardData = Text(dataReader, "CardNumber"),
                AccountNo = Text(dataReader, "EmployeeID"),
                Password = _config.PAPassword == null ? null : PasswordEncoder.Encode(new System.Net.NetworkCredential("", _config.PAPassword).Password),
                DateModified = DateTime.Now,
                UserModified = SYSTEM_USER_NAME
            };
        }

        private static string Text(DbDataReader dataReader, string column)
        {
            return dataReader[column] == DBNull.Value ? null : Convert.ToString(dataReader[column]);
        }

        /// <summary>
        /// Adds the user to the destination and returns its new id.
        /// </summary>
        private int Insert(DbConnection destination, User user)
        {
            return Insert(destination, "User", "UserId", new Dictionary<string, object>
            {
                { "CompanyId", user.CompanyId }, { "UserName", user.UserName }, { "DisplayName", user.DisplayName }, { "NetworkName", user.NetworkName },
                { "PIN", user.PIN }, { "CardData", user.CardData }, { "Password", user.Password }, { "AccountNo", user.AccountNo },
                { "DateModified", user.DateModified }, { "UserModified", user.UserModified }
            });
        }

        /// <summary>
        /// Perform additional validations.
        /// </summary>
        /// <param name="userService">User Service, containing anonymous user properties.</param>
        private ValidateResult ValidateNewUser(IUserService userService)
        {
            // Returns null rather than a result, so a caller reading its fields must guard against
            // null.
            return null;
        }

        #endregion
    }
}
