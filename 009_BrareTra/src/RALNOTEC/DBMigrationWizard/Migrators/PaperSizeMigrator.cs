using System.Data.SqlClient;
using System.Data.Common;
using NLog;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using System;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    /// <summary>
    /// Migrates paper sizes: each PA6 page size becomes a paper size of its exact width and height,
    /// its new id kept in the migration table.
    /// </summary>
    class PaperSizeMigrator : BaseMigrator
    {
        public PaperSizeMigrator(MigrationConfig config) : base(config, "TM_PaperSizes")
        {
        }

        #region Migrate

        /// <summary>
        /// Perform the migration for PA6 Paper Sizes
        /// </summary>
        public override bool Migrate(IMigrationProgressHandler handler)
        {
            CreateMigrateTable();
            using (var source = _config.SourceProviderConnectionSettings.Value.GetConnection(_config.SourceConnectionSettings.Value))
            using (var countCommand = source.CreateCommand())
            using (var sourceCommand = source.CreateCommand())
            using (var destination = _config.DestinationProviderConnectionSettings.Value.GetConnection(_config.DestinationConnectionSettings.Value))
            {
                countCommand.CommandText = "SELECT COUNT(*) FROM PageSizes";
                sourceCommand.CommandText = "SELECT * FROM PageSizes ORDER BY ID";
                source.Open();
                destination.Open();
                int total = Convert.ToInt32(countCommand.ExecuteScalar());
                int index = 0;
                using (var sourceReader = sourceCommand.ExecuteReader())
                {
                    while (sourceReader.Read())
                    {
                        var paperSize = GenerateModelFromDbRecord(sourceReader);
                        paperSize.ListPosition = ++index;
                        handler.ProgressChange(paperSize.Description, index, total);
                        AddMappedId(Convert.ToInt32(sourceReader["ID"]), Insert(destination, paperSize));
                    }
                }
            }
            return true;
        }

        private PaperSize GenerateModelFromDbRecord(DbDataReader sourceReader)
        {
            int width = Convert.ToInt32(sourceReader["Width"]);
            int height = Convert.ToInt32(sourceReader["Height"]);
            return new PaperSize
            {
                Description = Convert.ToString(sourceReader["Description"]),
                Width = width,
                Height = height,
                FromWidth = width,
                ToWidth = width,
                FromHeight = height,
                ToHeight = height,
                DateModified = DateTime.Now,
                UserModified = SYSTEM_USER_NAME
            };
        }

        /// <summary>
        /// Adds the paper size to the destination and returns its new id.
        /// </summary>
        private int Insert(DbConnection destination, PaperSize paperSize)
        {
            using (var command = destination.CreateCommand())
            {
                command.CommandText = "INSERT INTO PaperSize (ListPosition, Description, UnitType, FromWidth, FromHeight, ToWidth, ToHeight, Width, Height, DateModified, UserModified) " +
                    "VALUES (@ListPosition, @Description, @UnitType, @FromWidth, @FromHeight, @ToWidth, @ToHeight, @Width, @Height, @DateModified, @UserModified)";
                command.AddParameter("ListPosition", paperSize.ListPosition);
                command.AddParameter("Description", paperSize.Description);
                command.AddParameter("UnitType", (int)paperSize.UnitType);
                command.AddParameter("FromWidth", paperSize.FromWidth);
                command.AddParameter("FromHeight", paperSize.FromHeight);
                command.AddParameter("ToWidth", paperSize.ToWidth);
                command.AddParameter("ToHeight", paperSize.ToHeight);
                command.AddParameter("Width", paperSize.Width);
                command.AddParameter("Height", paperSize.Height);
                command.AddParameter("DateModified", paperSize.DateModified);
                command.AddParameter("UserModified", paperSize.UserModified);
                command.ExecuteNonQuery();
            }
            using (var command = destination.CreateCommand())
            {
                command.CommandText = "SELECT MAX(PaperSizeId) FROM PaperSize";
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        #endregion
    }
}
