using System.Data.SqlClient;
using System.Data.Common;
using NLog;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using System;
using System.Collections.Generic;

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
            int listPosition = 0;
            return MigrateTable(handler, "PageSizes", (sourceReader, destination) =>
            {
                var paperSize = GenerateModelFromDbRecord(sourceReader);
                paperSize.ListPosition = ++listPosition;
                return Insert(destination, paperSize);
            });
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
            return Insert(destination, "PaperSize", "PaperSizeId", new Dictionary<string, object>
            {
                { "ListPosition", paperSize.ListPosition }, { "Description", paperSize.Description }, { "UnitType", (int)paperSize.UnitType },
                { "FromWidth", paperSize.FromWidth }, { "FromHeight", paperSize.FromHeight }, { "ToWidth", paperSize.ToWidth }, { "ToHeight", paperSize.ToHeight },
                { "Width", paperSize.Width }, { "Height", paperSize.Height }, { "DateModified", paperSize.DateModified }, { "UserModified", paperSize.UserModified }
            });
        }

        #endregion
    }
}
