using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using BrareTra.RALNOTEC.Models;
#if MIGRATORS_OTHER_VERSION
using BrareTra.RALNOTEC.StateHandling.DatabaseHandler.PresentationServices;
#endif
using BrareTra.RALNOTEC.DBMigrationWizard.Infrastructure;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    /// <summary>
    /// Copies custom fields (the other version then turns on the built-in printer fields and links
    /// them to popup columns, filling the band from 90% to 100%).
    /// </summary>
    internal class CustomFieldMigrator : BaseMigrator
    {
        public CustomFieldMigrator(MigrationConfig config) : base(config, "TM_CustomFields")
        {
        }

#if MIGRATORS_OTHER_VERSION
        public override bool Migrate(IMigrationProgressHandler handler)
        {
            string query = "SELECT * FROM CustomFields";
            
            IEnumerable<DbDataReader> results = Model.Database.GetRecords(Connection, query);
            handler.ModuleBasePercentage = 90;
            handler.ModuleIncrement = 10;
            int totalCount = Model.Database.GetCount(Connection, query);

            foreach (var rd in results)
            {
                CustomField item = MoveCustomFieldData(rd);

                handler.SetCurrentCount(rd.GetInt32("ID"), totalCount);

                Model.Database.Save(item);
            }

            // to keep all fields the same(because if not the printer:color doesnt line up w/ printer:color value and so on)
            Model.Database.Save("UPDATE CustomFields SET LoadLevelingIndex = ID");

            // set ALL the fields to do something
            Model.Database.Save("UPDATE CustomFields SET PopUpEnabled = 1, ValidationEnabled = 1, LimitEnabled = 1 WHERE Description IN('Printer:Color', 'Printer:Duplex', 'Printer:PageSize', 'Printer:LandscapePortrait', 'Printer:Orientation','Printer:Monochrome', 'Provided:LdpFile') AND FieldType = 1");
            // These provided fields get validation only; popups and limits stay as they were
            // migrated.
            Model.Database.Save("UPDATE CustomFields SET ValidationEnabled = 1 WHERE Description IN('Department', 'Provided:PrinterName', 'Provided:Copies') AND FieldType = 1");

            // One value object is reused, so each save writes whatever Name it holds at that
            // moment, while Value stays "Color" throughout.
            PACustomFieldValue value = new PACustomFieldValue();
            value.Name = "Color";
            value.Value = "Color";
            Model.Database.Save(value);

            value.Name = "Color";
            Model.Database.Save(value);

            value.Name = "Mono";
            Model.Database.Save(value);

            value.Name = "Duplex";
            Model.Database.Save(value);

            value.Name = "Simplex";
            Model.Database.Save(value);

            // in migration map these columns to the new ones for custom fields
            const string query2 = "UPDATE cf set PopupEnabled = 1, PopupColumn = 'Color' FROM CustomFields cf WHERE Description IN ('Printer:Color', 'Printer:Monochrome')";
            Model.Database.Save(query2);

            const string query3 = "UPDATE cf set PopupEnabled = 1, PopupColumn = 'Duplex' FROM CustomFields cf WHERE Description IN ('Printer:Duplex', 'Printer:Simplex')";
            Model.Database.Save(query3);

            const string query4 = "UPDATE cf set PopupEnabled = 1, PopupColumn = 'Orientation' FROM CustomFields cf WHERE Description IN ('Printer:LandscapePortrait')";
            Model.Database.Save(query4);

            const string query5 = "UPDATE CustomFields SET PopupEnabled = 1, PopupColumn = 'LDPFile' FROM CustomFields WHERE Description = 'Provided:LdpFile'";
            Model.Database.Save(query5);

            const string query6 = "UPDATE CustomFields SET PopupEnabled = 1, PopupColumn = 'PrinterName' FROM CustomFields WHERE Description = 'Provided:PrinterName'";
            Model.Database.Save(query6);

            // Two descriptions are matched here, so the old name 'Paper.papersize' also maps to
            // the PaperSize column.
            const string query7 = "UPDATE CustomFields SET PopupEnabled = 1, PopupColumn = 'PaperSize' FROM CustomFields WHERE Description IN('Printer:PageSize', 'Paper.papersize')";
            Model.Database.Save(query7);


            return true;
        }

        private CustomField MoveCustomFieldData(DbDataReader rd)
        {
            CustomField c = new CustomField()
            {
                ID = rd.GetInt32("ID"),
                Description = rd.GetString("Description"),
                ValidationEnabled = rd.GetBoolean("Validation"),
                FieldType = Move(rd.GetEnum<PA6CustomFieldType>("FieldType")),
                PopupEnabled = rd.GetBoolean("Popup"),
                Electronic = rd.GetBoolean("Electronic"),
                FromPA6 = rd.GetBoolean("FromPA6"),
                LimitEnabled = rd.GetBoolean("Limit"),
                LoadLevelingIndex = rd.GetInt32("LoadLevelingIndex"),
                Required = rd.GetBoolean("Required")
            };

            return c;
        }

        /// <summary>
        /// Maps an old field type to the new one; any unknown value becomes UserEntry.
        /// </summary>
        internal static PACustomFieldType Move(PA6CustomFieldType oldType)
        {
            switch (oldType)
            {
                case PA6CustomFieldType.UserEntry:
                    return PACustomFieldType.UserEntry;
                case PA6CustomFieldType.Provided:
                    return PACustomFieldType.Provided;
                default:
                    return PACustomFieldType.UserEntry;
            }
        }
#else
        /// <summary>
        /// Each legacy custom field becomes a custom field of its description, in its load leveling
        /// order; the new id is kept in the migration table and in the configuration's Fields, where
        /// the rule migrators look fields up.
        /// </summary>
        public override bool Migrate(IMigrationProgressHandler handler)
        {
            return MigrateTable(handler, "CustomFields", (rd, destination) =>
            {
                CustomField item = MoveCustomFieldData(rd);
                int fieldId = Insert(destination, "CustomField", "FieldId", new Dictionary<string, object>
                {
                    { "FieldType", (int)item.FieldType }, { "Caption", item.Caption }, { "ListPosition", item.ListPosition },
                    { "DateModified", item.DateModified }, { "UserModified", item.UserModified }
                });
                _config.Fields.Add(new MigratedField { ID = rd.MapToInteger("ID"), Name = item.Caption, PA7Id = fieldId });
                return fieldId;
            });
        }

        private CustomField MoveCustomFieldData(DbDataReader rd)
        {
            return new CustomField
            {
                Caption = rd.MapToString("Description"),
                FieldType = Move((PA6CustomFieldType)rd.MapToInteger("FieldType")),
                ListPosition = rd.MapToInteger("LoadLevelingIndex"),
                DateModified = DateTime.Now,
                UserModified = SYSTEM_USER_NAME
            };
        }

        /// <summary>
        /// Maps an old field type to the new one: a field the user types in takes any value, a
        /// provided field picks from its list; any unknown value takes any value.
        /// </summary>
        internal static PACustomFieldType Move(PA6CustomFieldType oldType)
        {
            return oldType == PA6CustomFieldType.Provided ? PACustomFieldType.SimpleDropdown : PACustomFieldType.NonValidated;
        }
#endif
    }
}
