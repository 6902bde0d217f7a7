using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Group
{
    /// <summary>
    /// View model for displaying group membership for a card
    /// </summary>
    public class GroupMemberViewModel
    {
        /// <summary>
        /// The primary key of the group member
        /// </summary>
        public int ObjectId { get; set; }

        /// <summary>
        /// The name of the group member
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// The type of member this is
        /// </summary>
        public PAGroupMembershipType ObjectType { get; set; }

        /// <summary>
        /// Whether or not this group membership is an explicit member of this group
        /// </summary>
        public bool IsExplicitMember { get; set; }

        /// <summary>
        /// Whether or not this group membership is an implicit member of this group (inherited from parent)
        /// </summary>
        public bool IsImplicitMember { get; set; }
    }
}
