/*
 * Builds a SQL predicate that restricts a group column by group membership, in one of three modes
 * taken from PAGroupMembershipType. Every mode binds the group id parameter. The IsInGroupTree and
 * CustomAdded modes also bind the membership type through the WhereStatement filter on
 * SetGroupMembership, which they share. NamedParameters always supplies both the _id and _type
 * parameters, named from RestrictionIdentifer, so its keys match the placeholders that
 * GetRestriction writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder.Restriction
{
    class GroupMembership : BaseRestriction
    {
        #region Fields
        private readonly Column groupColumn;
        private readonly int groupId;
        private readonly PAGroupMembershipType membershipType;
        #endregion

        public GroupMembership(Column groupColumn, PAGroupMembershipType membershipType, int groupId)
        {
            this.groupColumn = groupColumn;
            this.membershipType = membershipType;
            this.groupId = groupId;
        }

        #region Overrides
        public override Dictionary<string, object> NamedParameters
        {
            get 
            {
                Dictionary<string, object> namedParams = new Dictionary<string, object>();

                namedParams.Add("@" + RestrictionIdentifer + "_id", (int)groupId);
                // The membership type is passed as a Byte and is compared against
                // custom.Membership in WhereStatement.
                namedParams.Add("@" + RestrictionIdentifer + "_type", (Byte)membershipType);

                return namedParams;
            }
        }

        public override List<Column> RequiredColumns
        {
            get { return new List<Column>() { groupColumn }; }
        }

        protected override string RestrictionIdentifer
        {
            // The name is the fixed prefix followed by the column id. Callers of this property
            // append the _id and _type suffixes.
            get { return "XPTHASNHVCCNNGTVKHNXAESPTKZUQDUWACJT" + groupColumn.ColumnId; }
        }
        public override StringBuilder GetRestriction()
        {
            StringBuilder restriction = new StringBuilder();

            switch (membershipType)
            {
                case PAGroupMembershipType.IsInGroupTree:

                    restriction.Append(groupColumn.ColumnName);
                    // Matches the ids returned by the dbo.getGroupIDTable function for the given
                    // group, combined by UNION with the ids listed in SetGroupMembership for that
                    // entity and membership type.
                    restriction.Append(" IN ((SELECT base.GroupID FROM dbo.getGroupIDTable(@" + RestrictionIdentifer + "_id) AS base) " +
                                                "UNION (SELECT custom.DMGroupID FROM SetGroupMembership AS custom " +
                                                WhereStatement() + ")) ");
                    break;

                case PAGroupMembershipType.DirectlyInOnly:
                    restriction.Append(groupColumn.ColumnName);
                    // Plain equality with the group id. The _type parameter is still supplied but
                    // is not referenced here.
                    restriction.Append(" = @" + RestrictionIdentifer + "_id ");
                    break;

                case PAGroupMembershipType.CustomAdded:
                    restriction.Append(groupColumn.ColumnName);
                    restriction.Append(" IN (SELECT custom.DMGroupID FROM SetGroupMembership AS custom " +
                                        WhereStatement() + ") ");
                    break;
                
                default:
                    throw new InvalidOperationException("Restricting on unknown membership type.");

            }

            return restriction;
        }
        #endregion

        #region Utilities
        private string WhereStatement()
        {
            StringBuilder whereStatement = new StringBuilder();
            whereStatement.Append(" WHERE custom.Membership = @" + RestrictionIdentifer + "_type AND custom.EntityID = @" + RestrictionIdentifer + "_id");

            return whereStatement.ToString();
        }
        #endregion
    }
}
