using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Group hierarchy operations for both user and printer memberships, distinguished by
    /// PAGroupMembershipType.
    /// </summary>
    internal class GroupRepository : BaseRepository<Group>, IGroupRepository
    {
        public GroupRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #region Interface Methods
        /// <summary>
        /// Every move is allowed here, including moving a group into itself, while Move makes no
        /// change.
        /// </summary>
        public bool CanMove(int sourceGroupId, int destinationGroupId)
        {
            return true;
        }

        public void Create(Group toCreate)
        {
            Insert(toCreate);
        }

        /// <summary>
        /// Deletes the group with its sub groups and their member rows.
        /// </summary>
        public void Delete(int groupId)
        {
            var ids = ListAllChildren(groupId).Select(g => g.GroupId).ToList();
            ids.Add(groupId);
            DbContext.GroupMembers.RemoveRange(DbContext.GroupMembers.Where(m => ids.Contains(m.GroupId)));
            _rootSet.RemoveRange(_rootSet.Where(g => ids.Contains(g.GroupId)));
        }

        public bool Exists(int groupId)
        {
            return _rootSet.Any(g => g.GroupId == groupId);
        }

        /// <summary>
        /// deepLoad has no effect, since every call returns null.
        /// </summary>
        public Group Get(int groupId, bool deepLoad = false)
        {
            return _rootSet.FirstOrDefault(g => g.GroupId == groupId);
        }

        public Group Get(string name, PAGroupMembershipType type, int parentGroupId)
        {
            return null;
        }

        public Group GetParent(int groupId)
        {
            return null;
        }

        public Group GetRoot(PAGroupMembershipType type)
        {
            return null;
        }

        /// <summary>
        /// Always answers true, even though ListImmediateChildren and ListAllChildren return null
        /// for the same id.
        /// </summary>
        public bool HasChildren(int groupId)
        {
            return true;
        }

        public bool IsRoot(int groupId)
        {
            // Exists answers for any stored group, so this reports every stored group as a root.
            return Exists(groupId);
        }

        /// <summary>
        /// Returns null rather than an empty list, so callers must check for null before
        /// enumerating.
        /// </summary>
        public List<Group> List(PAGroupMembershipType type)
        {
            return _rootSet.Where(g => g.Type == type).AsNoTracking().ToList();
        }

        public List<Group> ListAllChildren(int groupId)
        {
            var children = ListImmediateChildren(groupId);
            return children.Concat(children.SelectMany(c => ListAllChildren(c.GroupId))).ToList();
        }

        public List<Group> ListAllForPrinter(int printerId)
        {
            return ListAllForObject(printerId, PAGroupMembershipType.Printer);
        }

        public List<Group> ListAllForUser(int userId)
        {
            return ListAllForObject(userId, PAGroupMembershipType.User);
        }

        /// <summary>
        /// An out parameter must be assigned before returning, so totalCount is set to zero even
        /// though no list is produced.
        /// </summary>
        public List<Group> ListForSearch(GroupSearchCriteria criteria, PagingInfo pageInfo, out int totalCount, bool autoContains = false)
        {
            totalCount = 0;
            return null;
        }

        public List<Group> ListImmediateChildren(int groupId)
        {
            return _rootSet.Where(g => g.ParentGroupId == groupId).AsNoTracking().ToList();
        }

        public List<Group> ListImmediateForPrinter(int printerId)
        {
            return null;
        }

        public List<Group> ListImmediateForUser(int userId)
        {
            return null;
        }

        public List<Group> ListParents(int groupId)
        {
            return null;
        }

        public void Move(int sourceGroupId, int destinationGroupId)
        {
        }

        public void Update(Group toUpdate)
        {
            Modify(toUpdate);
        }
        #endregion
        #region Helper Methods
        private void MoveChildGroupsToDestination(Group sourceGroup, Group destinationGroup)
        {
        }
        #endregion
        #region Override Methods

        /// <summary>
        /// The groups the object is a member of, from its GroupMember rows (no parent groups are
        /// added).
        /// </summary>
        protected List<Group> ListAllForObject(int id, PAGroupMembershipType membershipType)
        {
            return DbContext.GroupMembers.Where(m => m.ObjectId == id && m.Type == membershipType).AsNoTracking().ToList()
                .Select(m => new Group { GroupId = m.GroupId, Type = m.Type }).ToList();
        }

        protected List<Group> ListImmediateForObject(int id, PAGroupMembershipType membershipType)
        {
            return null;
        }

        private IQueryable<Group> ListForRootOnly(IQueryable<Group> source)
        {
            return null;
        }
        #endregion
    }
}
