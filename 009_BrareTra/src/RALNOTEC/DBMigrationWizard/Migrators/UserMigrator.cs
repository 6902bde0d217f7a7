using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using System;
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
            CreateMigrateTable();
            using (var source = _config.SourceProviderConnectionSettings.Value.GetConnection(_config.SourceConnectionSettings.Value))
            using (var countCommand = source.CreateCommand())
            using (var sourceCommand = source.CreateCommand())
            using (var destination = _config.DestinationProviderConnectionSettings.Value.GetConnection(_config.DestinationConnectionSettings.Value))
            {
                countCommand.CommandText = "SELECT COUNT(*) FROM Users";
                sourceCommand.CommandText = "SELECT * FROM Users ORDER BY ID";
                source.Open();
                destination.Open();
                int total = Convert.ToInt32(countCommand.ExecuteScalar());
                int index = 0;
                using (var sourceReader = sourceCommand.ExecuteReader())
                {
                    while (sourceReader.Read())
                    {
                        var user = FromUserDataReader(sourceReader);
                        handler.ProgressChange(user.UserName, ++index, total);
                        AddMappedId(Convert.ToInt32(sourceReader["ID"]), Insert(destination, user));
                    }
                }
            }
            return true;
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
            using (var command = destination.CreateCommand())
            {
                command.CommandText = "INSERT INTO [User] (CompanyId, UserName, DisplayName, NetworkName, PIN, CardData, Password, AccountNo, DateModified, UserModified) " +
                    "VALUES (@CompanyId, @UserName, @DisplayName, @NetworkName, @PIN, @CardData, @Password, @AccountNo, @DateModified, @UserModified)";
                command.AddParameter("CompanyId", user.CompanyId);
                command.AddParameter("UserName", user.UserName);
                command.AddParameter("DisplayName", user.DisplayName);
                command.AddParameter("NetworkName", user.NetworkName);
                command.AddParameter("PIN", (object)user.PIN ?? DBNull.Value);
                command.AddParameter("CardData", (object)user.CardData ?? DBNull.Value);
                command.AddParameter("Password", (object)user.Password ?? DBNull.Value);
                command.AddParameter("AccountNo", (object)user.AccountNo ?? DBNull.Value);
                command.AddParameter("DateModified", user.DateModified);
                command.AddParameter("UserModified", user.UserModified);
                command.ExecuteNonQuery();
            }
            using (var command = destination.CreateCommand())
            {
                command.CommandText = "SELECT MAX(UserId) FROM [User]";
                return Convert.ToInt32(command.ExecuteScalar());
            }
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
