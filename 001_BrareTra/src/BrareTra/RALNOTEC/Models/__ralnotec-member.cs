using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Models {
    public class Group : IModelValidate {
        public Int32        GroupId         { get; set; }
        public Int32        ParentGroupId   { get; set; }
        public Int32        OwnerId         { get; set; }
        public String       Name            { get; set; }
        public PAGroupMembershipType Type   { get; set; }
        /// <summary>
        /// The left and right extents give the group's place in the tree.
        /// </summary>
        public Int32        LeftExtent      { get; set; }
        public Int32        RightExtent     { get; set; }

        /// <summary>
        /// Zero in ParentGroupId marks a group with no parent, so no real group may use 0 as its
        /// GroupId or its children would be treated as top level.
        /// </summary>
        public Boolean IsTopLevelGroup { get { return (ParentGroupId == 0); } }
        /// <summary>The parent group's id; null for a top level group (ParentGroupId 0).</summary>
        public Int32? ParentId { get { return IsTopLevelGroup ? (Int32?)null : ParentGroupId; } }
        public override String ToString() { return Name; }
        public ValidateResult Validate() {
            var _errors = new List<String>();
            // Null and empty names fail, but a name of only spaces passes this check.
            if (String.IsNullOrEmpty(Name)) _errors.Add("Name is a required field");
            return new ValidateResult().Merge(_errors.ConvertAll(e => new ValidationError(e)));
        }

        public Boolean IsDirectoryGroup { get; set; }
        public DirectoryGroupSettings DirectoryGroupSettings { get; set; }

        /// <summary>The tree around the group (not stored: the group service fills them from ParentGroupId).</summary>
        public Int32 Depth { get; set; }
        public Group ParentGroup { get; set; }
        public List<Group> SubGroups { get; set; }
        /// <summary>No group is a department in this program (the job typeaheads' flag).</summary>
        public Boolean IsDepartment => false;
        // GroupId and Name as the job screen names them (JobController)
        public Int32 GroupID => GroupId;
        public String GroupName => Name;
        /// <summary>The group's id under the name the user importer reads.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public Int32 Id => GroupId;

        /// <summary>The group's identity attributes (PaIdEntities): its name, id and parent's id.</summary>
        public IEnumerable<Util.PaIdAttribute> Attributes
        {
            get
            {
                yield return new Util.PaIdAttribute(Util.PaIdEntities.GroupName, Name);
                yield return new Util.PaIdAttribute(Util.PaIdEntities.UserGroupId, GroupId);
                yield return new Util.PaIdAttribute(Util.PaIdEntities.GroupParentId, ParentGroupId);
            }
        }

        /// <summary>When the group was created (a column the database fills).</summary>
        public DateTime CreatedAt { get; set; }

        /// <summary>The id a user import gives a group it reads from a file (not stored).</summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public String IdentificationNumber { get; set; }
    }
    public class GroupMember {
        public Int32    GroupId  { get; set; }
        public Int32    ObjectId { get; set; }
        public PAGroupMembershipType Type { get; set; }
    }
}
