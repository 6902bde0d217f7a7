using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using BrareTra.RALNOTEC.Models;
using System;
using System.Data.Common;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    /// <summary>
    /// Base class for migrators that will use groups.  Only groups that will need to be migrated.
    /// </summary>
    abstract partial class BaseGroupMigrator : BaseMigrator
    {
        /// <summary>
        /// Copies every member of one old group to the new group ID and reports progress once per
        /// member. groupIndex and _config.Groups.Count feed only the progress display.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool MigrateGroupMembers(DbConnection source, IMigrationProgressHandler handler, int groupIndex, 
            int oldGroupId, int newGroupId, string objectMigrateTableName, PAGroupMembershipType groupType)
        {
            using (var grpMemCommand = source.CreateCommand())
            using (var countCommand = source.CreateCommand())
            {
                grpMemCommand.CommandText = GetSourceMemberCommand(objectMigrateTableName);
                // The member query and the count query both filter on the same GroupID, so the
                // progress total matches the rows that are read.
                grpMemCommand.AddParameter("GroupID", oldGroupId);
                countCommand.CommandText = GetSourceMemberCountCommand(objectMigrateTableName);
                countCommand.AddParameter("GroupID", oldGroupId);

                // The direct cast to int assumes the provider returns an Int32 for COUNT. A
                // provider that returns Int64 would cause an InvalidCastException here.
                var memCount = (int)countCommand.ExecuteScalar();
                var count = 0;

                using (var reader = grpMemCommand.ExecuteReader())
                {
                    // The column that holds the member ID has the same name as
                    // objectMigrateTableName. GetOrdinal throws if the result has no column with
                    // that name.
                    var objectId = reader.GetOrdinal(objectMigrateTableName);
                    while (reader.Read())
                    {
                        var member = new GroupMember
                        {
                            ID = newGroupId,
                            GroupType = groupType,
                            MemberRawObjectID = (int)reader[objectId],
                            MemberObjectType = GroupMemberObjectType.Unknown
                        };

                        AddGroupMember(source, member);

                        // ++count makes itemNumber start at 1, so the last report for a group
                        // shows memCount of memCount.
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
        }

    }
}
