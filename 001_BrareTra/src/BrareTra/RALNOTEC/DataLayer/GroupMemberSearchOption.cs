/*
 * Chooses members, non-members or both in a group member search.
 */
namespace BrareTra.RALNOTEC.DataLayer
{
    public enum GroupMemberSearchOption
    {
        IsMember = 0,
        IsNotMember = 1,
        Both = 2,
    }
}
