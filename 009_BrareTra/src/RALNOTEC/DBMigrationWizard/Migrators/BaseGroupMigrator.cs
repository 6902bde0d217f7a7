/*
 * Copies the legacy groups of one membership type, and their members, into the destination
 * database. MigrateGroups reads every group first, keeping old IDs in _config.Groups and Group
 * models in a local list at the same positions. Each group is then validated, inserted and mapped
 * old-to-new in this migrator's table. After each group is inserted, its members are copied. A
 * member's object ID is turned into a new ID through another migrator's table, named by
 * objectMigrateTableName. A member with no mapping there is skipped but still counted in the
 * progress.
 */
using BrareTra.RALNOTEC.DBMigrationWizard.Infrastructure;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    /// <summary>
    /// Base class for migrators that will use groups.  Only groups that will need to be migrated.
    /// </summary>
    abstract partial class BaseGroupMigrator : BaseMigrator
    {
        protected BaseGroupMigrator(MigrationConfig config, string tempTableName) : base(config, tempTableName)
        {
        }

        /// <summary>
        /// Moves the legacy groups of a type (table Groups: ID, Description, Type) with their
        /// members, whose objects the given migration table maps: each becomes a top-level group of
        /// its description, its new id kept in the migration table. A group without a name stops
        /// the migration with a MigrationException.
        /// </summary>
        protected bool MigrateGroups(IMigrationProgressHandler handler, PAGroupMembershipType groupType, string objectMigrateTableName)
        {
            // The migration table has to exist before AddMappedId writes group mappings into it.
            CreateMigrateTable();
            using (var source = _config.SourceProviderConnectionSettings.Value.GetConnection(_config.SourceConnectionSettings.Value))
            using (var command = source.CreateCommand("SELECT * FROM Groups WHERE Type = @Type ORDER BY ID"))
            using (var destination = _config.DestinationProviderConnectionSettings.Value.GetConnection(_config.DestinationConnectionSettings.Value))
            {
                command.AddParameter("Type", (int)groupType);
                source.Open();
                destination.Open();
                var groups = new List<Group>();
                // This replaces any earlier list on the shared config. Index i here and in the
                // local groups list refer to the same source row, and its Count is the group total
                // in progress reports.
                _config.Groups = new List<int>();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        _config.Groups.Add(reader.MapToInteger("ID"));
                        groups.Add(new Group { Name = reader.MapToString("Description"), Type = groupType });
                    }
                }
                // All groups are read, and the reader is closed, before any member query runs on
                // the same source connection.
                for (int i = 0; i < groups.Count; i++)
                {
                    var result = groups[i].Validate();
                    // Groups inserted before a failing one stay in the destination and in the
                    // migration table.
                    if (!result.Success)
                        throw new MigrationException("Group {0} ({1}): {2}", result, _config.Groups[i]);
                    // Insert returns MAX(GroupId) after the insert, which is taken as the new
                    // group's ID.
                    int groupId = Insert(destination, "Group", "GroupId", new Dictionary<string, object> { { "Name", groups[i].Name }, { "Type", (int)groupType } });
                    AddMappedId(_config.Groups[i], groupId);
                    // i + 1 gives a 1-based group number for progress, so the third group reports
                    // as group 3.
                    MigrateGroupMembers(source, handler, i + 1, _config.Groups[i], groupId, objectMigrateTableName, groupType);
                }
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool MigrateGroupMembers(DbConnection source, IMigrationProgressHandler handler, int groupIndex, 
            int oldGroupId, int newGroupId, string objectMigrateTableName, PAGroupMembershipType groupType)
        {
            using (var grpMemCommand = source.CreateCommand())
            using (var countCommand = source.CreateCommand())
            {
                grpMemCommand.CommandText = GetSourceMemberCommand(objectMigrateTableName);
                grpMemCommand.AddParameter("GroupID", oldGroupId);
                countCommand.CommandText = GetSourceMemberCountCommand(objectMigrateTableName);
                countCommand.AddParameter("GroupID", oldGroupId);

                // The count runs before the member query so every progress report has its total.
                // Convert.ToInt32 accepts whatever numeric type the provider returns for COUNT(*).
                var memCount = Convert.ToInt32(countCommand.ExecuteScalar());
                var count = 0;

                using (var reader = grpMemCommand.ExecuteReader())
                {
                    // The member query aliases ObjectID to objectMigrateTableName, so the ordinal
                    // is looked up under that name.
                    var objectId = reader.GetOrdinal(objectMigrateTableName);
                    while (reader.Read())
                    {
                        var member = new GroupMember
                        {
                            GroupId = newGroupId,
                            Type = groupType,
                            ObjectId = GetMappedId(Convert.ToInt32(reader[objectId]), objectMigrateTableName)
                        };

                        AddGroupMember(source, member);

                        // Reported for every row read, including skipped members. For example, 5
                        // members with 2 unmapped still report items 1 to 5 of 5.
                        handler.ReportMigration("Group Member", ok: true, groupNumber: groupIndex, groupCount: _config.Groups.Count,
                            itemNumber: ++count, itemCount: memCount, headerMessage: "Migrating Group Members");

                    }
                }
                return true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddGroupMember(DbConnection source, GroupMember member)
        {
            // a member whose object was not migrated (no mapped id) stays behind
            if (member.ObjectId < 0)
                return;
            using (var destination = _config.DestinationProviderConnectionSettings.Value.GetConnection(_config.DestinationConnectionSettings.Value))
            {
                destination.Open();
                // Each member opens its own destination connection. The ID that Insert returns is
                // discarded.
                Insert(destination, "GroupMember", "GroupId", new Dictionary<string, object> { { "GroupId", member.GroupId }, { "ObjectId", member.ObjectId }, { "Type", (int)member.Type } });
            }
        }

        /// <summary>
        /// The members of a legacy group (table GroupMembers: GroupID, ObjectID), the object's old
        /// id in a column named after the migration table that maps it.
        /// </summary>
        private static string GetSourceMemberCommand(string objectMigrateTableName)
        {
            // objectMigrateTableName is written into the SQL text as the column alias; the group
            // ID goes in as a parameter.
            return $"SELECT ObjectID AS {objectMigrateTableName} FROM GroupMembers WHERE GroupID = @GroupID";
        }

        private static string GetSourceMemberCountCommand(string objectMigrateTableName)
        {
            // Counts the same rows that GetSourceMemberCommand selects, giving the item total for
            // progress.
            return "SELECT COUNT(*) FROM GroupMembers WHERE GroupID = @GroupID";
        }

    }
}
