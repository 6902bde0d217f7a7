/*
 * Produces a condition that keeps rows whose membership type equals a given value and whose
 * pa_GroupMembership.GroupMemberID is in the set returned by a recursive common table expression.
 * The expression starts from the given group's own memberships and repeatedly follows
 * MemberOfGroupID up to the parent group's memberships, keeping only links of the requested type.
 * The group id and the membership type go in as two named parameters whose keys share one
 * identifier that is fixed when the object is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BrareTra.RALNOTEC.JobQueryBuilder.Restriction
{
    //use to recursivly pull or remove groups with a particular Membership type
    internal class GroupMembership : BaseRestriction
    {
        private readonly Column _column;
        private readonly int _groupId;
        private readonly Models.PAGroupMembershipType _membershipType;
        /// <summary>
        /// Taken from the clock once per instance, so NamedParameters and GetRestriction produce
        /// the same names however often or in whatever order they are called.
        /// </summary>
        private readonly string _identifier = DateTime.Now.Ticks.ToString() + @"_GroupMem_";
        private Column Column => _column;

        public GroupMembership(Models.PAGroupMembershipType membershipType, int groupId)
        {
            _membershipType = membershipType;
            // Always the Groups table's GroupId column, so its Table gives the prefix for the
            // membership type test.
            _column = new Column(t: Models.PAQueryType.Groups, col: Models.PAQueryColumn.GroupId);
            _groupId = groupId;
        }
        public override Dictionary<string, object> NamedParameters
        {
            get
            {
                // The keys end in "GroupId" and "MembershipType", and GetRestriction builds the
                // same two names. The enum is passed as its integer value.
                return new Dictionary<string, object> {
                    { string.Format(@"{0}{1}", RestrictionIdentifer, "GroupId"), _groupId },
                    { string.Format(@"{0}{1}", RestrictionIdentifer, "MembershipType"), (int)_membershipType }
                };
            }
        }

        public override List<Column> RequiredColumns
        {
            get
            {
                // Returns an empty list, because the subquery reads pa_GroupMembership by name
                // rather than through a Column.
                return new List<Column>();
            }
        }

        protected override string RestrictionIdentifer
        {
            get
            {
                return _identifier;
            }
        }

        public override StringBuilder GetRestriction()
        {
            //collect information
            var namedGroupId = string.Format(@"{0}{1}", RestrictionIdentifer, "GroupId");
            var namedMembershipType = string.Format(@"{0}{1}", RestrictionIdentifer, "MembershipType");

            //Recursive entry
            var recursiveSql = new StringBuilder();
            // Anchor rows are the starting group's memberships of any type, since the type filter
            // sits only on the recursive part. Each recursive step joins a membership whose member
            // is the previous row's parent group. The outer parentheses let the whole expression
            // follow IN.
            recursiveSql.AppendFormat(@"(WITH GroupList (GroupMemberID, MemberOfGroupID, MembershipTypeId) AS 
                                    (
                                        SELECT GroupMemberID, MemberOfGroupID, MembershipTypeId
                                        FROM pa_GroupMembership
                                        WHERE GroupMemberID = @{0}
                                        UNION ALL
                                        SELECT PA_GroupMembership.GroupMemberID, PA_GroupMembership.MemberOfGroupID, PA_GroupMembership.MembershipTypeId 
                                        FROM pa_GroupMembership JOIN GroupList ON pa_GroupMembership.GroupMemberID = GroupList.MemberOfGroupID
                                        WHERE PA_GroupMembership.MembershipTypeId = @{1}
                                    )
 	                                SELECT * FROM GroupList)", namedGroupId, namedMembershipType);

            // Build the SQL output
            var returnValue = new StringBuilder();
            // The membership type appears as its named parameter, and the
            // GroupMemberID test is completed by the IN clause below.
            returnValue.AppendFormat(@"{0}.GroupMembershipType = @{1} AND pa_GroupMembership.GroupMemberID ",
                                    Column.Table,
                                    namedMembershipType,
                                    _column.Alias,
                                    _groupId.ToString());

            //opperation is gauranteed now based on the constructor type restriction
            returnValue.AppendFormat(@" IN ");

            // Appends the recursive text after " IN ", which completes the GroupMemberID test.
            returnValue.Append(recursiveSql);

            return returnValue;
        }
    }
}
