/*
 * Serves the groups screen with the groups of users and of printers. Groups are read through a
 * group repository and linked into a tree in memory, while memberships are read and written
 * straight on the data context's GroupMembers set. Each public call opens its own unit of work
 * from the factory and disposes it before returning, so no entity tracking is shared between
 * calls. Member listings run a fixed pipeline: GroupIds picks the group alone or with its sub
 * groups, MemberIds collects the member ids, Users or Printers filters by membership and search
 * text, and Page cuts one page in memory. Several interface operations throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using BrareTra.Common.DataLayer;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The user and printer groups of the admin site's groups screen, on the Group and GroupMember
    /// tables (through <see cref="GroupRepository"/>). 001's GroupService.cs is another version
    /// (PAGroup/DataModelContainer) and stays out of the build (README). Directory import, moving
    /// groups and the group search are not kept here.
    /// </summary>
    public class GroupService : IGroupService
    {
        /// <summary>
        /// Each call makes a fresh unit of work from this factory; nothing in this class holds one
        /// open between calls.
        /// </summary>
        readonly IUnitOfWorkFactory _unitOfWorkFactory;
        readonly IRepositoryFactory _repositoryFactory;

        public GroupService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _repositoryFactory = repositoryFactory;
        }

        /// <summary>
        /// The repository is bound to the given unit of work, so the reads and writes in one using
        /// block share its context and its commit.
        /// </summary>
        private IGroupRepository Repository(IUnitOfWork unitOfWork)
        {
            return _repositoryFactory.Create<IGroupRepository>(unitOfWork);
        }

        public Group Get(int groupId)
        {
            // Loads and links every group, then picks one, or null when no group has the id. The
            // result carries the ParentGroup, SubGroups and Depth set by GetAllGroups.
            return GetAllGroups().FirstOrDefault(g => g.GroupId == groupId);
        }

        public Group GetGroup(int groupId)
        {
            return Get(groupId);
        }

        public DirectoryGroupSettings GetDirectoryGroupSetting(int groupId)
        {
            var group = Get(groupId);
            // Null when the group doesn't exist, rather than throwing.
            return group == null ? null : group.DirectoryGroupSettings;
        }

        public List<Group> GetAllGroups()
        {
            List<Group> groups;
            // Both lists are read in one unit of work, user groups first and then printer groups.
            // The unit of work is disposed before the linking below, so the links are set only on
            // the loaded objects in memory.
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                groups = Repository(unitOfWork).List(PAGroupMembershipType.User).Concat(Repository(unitOfWork).List(PAGroupMembershipType.Printer)).ToList();
            foreach (var group in groups)
            {
                // Parents and children are matched by id within the combined list. A group whose
                // ParentGroupId matches no loaded group gets a null ParentGroup and is treated as
                // a top group.
                group.ParentGroup = groups.FirstOrDefault(g => g.GroupId == group.ParentGroupId);
                group.SubGroups = groups.Where(g => g.ParentGroupId == group.GroupId).ToList();
            }
            // Depth gains one per ancestor, walking the ParentGroup links set above: a top group
            // gains 0, its child 1, a grandchild 2. This pass needs the first loop to have
            // finished for every group.
            foreach (var group in groups)
                for (var parent = group.ParentGroup; parent != null; parent = parent.ParentGroup)
                    group.Depth++;
            return groups;
        }

        public List<Group> List(PAGroupMembershipType type)
        {
            // Filters after linking, so each returned group keeps the links and Depth computed
            // over all groups.
            return GetAllGroups().Where(g => g.Type == type).ToList();
        }

        public List<Group> ListChildrenForGroup(int groupId, bool immediateOnly = false)
        {
            // immediateOnly asks the repository for direct children only; otherwise it returns
            // every descendant.
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return immediateOnly ? Repository(unitOfWork).ListImmediateChildren(groupId) : Repository(unitOfWork).ListAllChildren(groupId);
        }

        public List<Group> ListMembershipsForUser(int userId, bool immediateOnly = false)
        {
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return Repository(unitOfWork).ListAllForUser(userId);
        }

        public List<Group> ListMembershipsForPrinter(int printerId, bool immediateOnly = false)
        {
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return Repository(unitOfWork).ListAllForPrinter(printerId);
        }

        public bool HasChildren(int groupId)
        {
            // Asking only for direct children is enough to tell whether any child exists.
            return ListChildrenForGroup(groupId, true).Any();
        }

        public ValidateResult Create(Group toCreate)
        {
            // Validation runs before any unit of work is opened. An invalid group comes back with
            // its errors and nothing is stored.
            var result = toCreate.Validate();
            if (!result.Success)
                return result;
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                Repository(unitOfWork).Create(toCreate);
                unitOfWork.Commit();
            }
            // SavedId is read after the commit, from the same group object that was passed to the
            // repository.
            result.SavedId = toCreate.GroupId;
            return result;
        }

        public ValidateResult Update(Group toUpdate)
        {
            var result = toUpdate.Validate();
            if (!result.Success)
                return result;
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                // Only these scalar fields are copied onto a new Group for the repository.
                // ParentGroup, SubGroups, Depth and DirectoryGroupSettings on the caller's object
                // are not carried over.
                Repository(unitOfWork).Update(new Group { GroupId = toUpdate.GroupId, ParentGroupId = toUpdate.ParentGroupId, OwnerId = toUpdate.OwnerId, Name = toUpdate.Name, Type = toUpdate.Type, LeftExtent = toUpdate.LeftExtent, RightExtent = toUpdate.RightExtent, IsDirectoryGroup = toUpdate.IsDirectoryGroup });
                unitOfWork.Commit();
            }
            return result;
        }

        public ValidateResult Delete(int groupId)
        {
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                Repository(unitOfWork).Delete(groupId);
                unitOfWork.Commit();
            }
            // Returns an empty result with no errors whenever the repository call and the commit
            // don't throw.
            return new ValidateResult();
        }

        #region Members
        public bool AddUserToGroup(int groupId, int userId)
        {
            // Users and printers are both rows in GroupMembers, so the shared add is reused. Its
            // argument order is object id first, then group id, the reverse of this method's.
            return AddPrinterToGroup(userId, groupId);
        }

        public bool AddPrinterToGroup(int objectId, int groupId)
        {
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                // The cast needs the factory to make BrareTraUnitOfWork instances; any other unit
                // of work type throws InvalidCastException here.
                var db = ((BrareTraUnitOfWork)unitOfWork).DataContext;
                var group = Repository(unitOfWork).Get(groupId);
                // A missing group returns false before anything is added, and the unit of work is
                // disposed uncommitted.
                if (group == null)
                    return false;
                // The member row takes its Type from the group. A row with the same group, object
                // and type is never added twice, and true is still returned in that case.
                if (!db.GroupMembers.Any(m => m.GroupId == groupId && m.ObjectId == objectId && m.Type == group.Type))
                    db.GroupMembers.Add(new GroupMember { GroupId = groupId, ObjectId = objectId, Type = group.Type });
                unitOfWork.Commit();
                return true;
            }
        }

        public bool RemovePrinterFromGroup(int objectId, int groupId)
        {
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var db = ((BrareTraUnitOfWork)unitOfWork).DataContext;
                // Every row for the pair is removed, whatever its Type. The list is materialized
                // first so its count can still be checked after the removal.
                var members = db.GroupMembers.Where(m => m.GroupId == groupId && m.ObjectId == objectId).ToList();
                db.GroupMembers.RemoveRange(members);
                unitOfWork.Commit();
                // True when at least one row existed and was removed; false when the object was
                // not a member.
                return members.Any();
            }
        }

        public void MovePrintersToGroup(int sourceGroupId, int destinationGroupId)
        {
            // Member ids of every type in the source group alone, read before any change is made.
            var members = MemberIds(new List<int> { sourceGroupId });
            foreach (var objectId in members)
            {
                // Each add and each remove opens and commits its own unit of work, so the move is
                // not one transaction. Each member is added to the destination before it leaves
                // the source.
                AddPrinterToGroup(objectId, destinationGroupId);
                RemovePrinterFromGroup(objectId, sourceGroupId);
            }
        }

        /// <summary>The ids of the objects that are members of any of the groups.</summary>
        private List<int> MemberIds(List<int> groupIds)
        {
            // Distinct collapses an object that sits in several of the groups into one id, and an
            // empty group id list yields an empty result. Member Type is not filtered, so user and
            // printer ids land in one list.
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return ((BrareTraUnitOfWork)unitOfWork).DataContext.GroupMembers.Where(m => groupIds.Contains(m.GroupId)).Select(m => m.ObjectId).Distinct().ToList();
        }

        /// <summary>The group alone, or the group and all its sub groups.</summary>
        private List<int> GroupIds(int groupId, bool immediateOnly)
        {
            // With sub groups, the descendants' ids come first and the group itself is appended:
            // group 5 with children 7 and 9 gives [7, 9, 5]. With immediateOnly it gives [5].
            var ids = immediateOnly ? new List<int>() : ListChildrenForGroup(groupId).Select(g => g.GroupId).ToList();
            ids.Add(groupId);
            return ids;
        }

        private List<User> Users(List<int> memberIds, bool members, string query)
        {
            // members true keeps users whose UserId is in the list; false keeps the rest. An empty
            // or null query skips the text filter; otherwise NetworkName or DisplayName must
            // contain it. The whole filtered set is loaded, sorted by NetworkName.
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return ((BrareTraUnitOfWork)unitOfWork).DataContext.Users
                    .Where(u => memberIds.Contains(u.UserId) == members)
                    .Where(u => string.IsNullOrEmpty(query) || u.NetworkName.Contains(query) || u.DisplayName.Contains(query))
                    .OrderBy(u => u.NetworkName).ToList();
        }

        private List<Printer> Printers(List<int> memberIds, bool members, string query)
        {
            // Same rule as Users, matching DeviceId against the member ids and the query against
            // Name, sorted by Name.
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return ((BrareTraUnitOfWork)unitOfWork).DataContext.Printers
                    .Where(p => memberIds.Contains(p.DeviceId) == members)
                    .Where(p => string.IsNullOrEmpty(query) || p.Name.Contains(query))
                    .OrderBy(p => p.Name).ToList();
        }

        private static List<IBrareTraModelBase> Page<T>(List<T> items, int pageNumber, int pageSize) where T : IBrareTraModelBase
        {
            // pageNumber is 1-based: page 3 of size 10 skips 20 and takes up to 10. Paging runs in
            // memory on a list already loaded, and items are cast to the common base type.
            return items.Skip((pageNumber - 1) * pageSize).Take(pageSize).Cast<IBrareTraModelBase>().ToList();
        }

        public List<IBrareTraModelBase> GetUsersInGroup(int groupId, bool immediateOnly, string query, int pageNumber, int pageSize)
        {
            // Reads in three separate units of work: the sub groups, then the member ids, then the
            // users.
            return Page(Users(MemberIds(GroupIds(groupId, immediateOnly)), true, query), pageNumber, pageSize);
        }

        public List<IBrareTraModelBase> GetUsersWithPrintersInGroup(int groupId, string query, int pageNumber, int pageSize)
        {
            // Passes immediateOnly true, so members of sub groups are left out.
            return GetUsersInGroup(groupId, true, query, pageNumber, pageSize);
        }

        public List<IBrareTraModelBase> GetUsersWithPrintersInGroupAndSubGroups(int groupId, string query, int pageNumber, int pageSize)
        {
            return GetUsersInGroup(groupId, false, query, pageNumber, pageSize);
        }

        public int GetCountUsersWithPrintersInGroup(int groupId, string query)
        {
            // Counts the same filtered list the matching page call pages over, so a count and its
            // pages agree for the same query.
            return Users(MemberIds(GroupIds(groupId, true)), true, query).Count;
        }

        public int GetCountUsersWithPrintersInGroupAndSubGroups(int groupId, string query)
        {
            return Users(MemberIds(GroupIds(groupId, false)), true, query).Count;
        }

        public List<IBrareTraModelBase> GetUsersNotInGroup(int groupId, bool immediateOnly, string query, int pageNumber, int pageSize)
        {
            // members false lists users with no membership in the group, or, without
            // immediateOnly, in none of the group and its sub groups.
            return Page(Users(MemberIds(GroupIds(groupId, immediateOnly)), false, query), pageNumber, pageSize);
        }

        public int GetCountUsersNotInGroup(int groupId, bool immediateOnly, string query)
        {
            return Users(MemberIds(GroupIds(groupId, immediateOnly)), false, query).Count;
        }

        public List<IBrareTraModelBase> GetPrintersInGroup(int groupId, string query, int pageNumber, int pageSize)
        {
            return Page(Printers(MemberIds(GroupIds(groupId, true)), true, query), pageNumber, pageSize);
        }

        public List<IBrareTraModelBase> GetPrintersInGroupAndSubGroups(int groupId, string query, int pageNumber, int pageSize)
        {
            return Page(Printers(MemberIds(GroupIds(groupId, false)), true, query), pageNumber, pageSize);
        }

        public int GetCountPrintersInGroup(int groupId, string query)
        {
            return Printers(MemberIds(GroupIds(groupId, true)), true, query).Count;
        }

        public int GetCountPrintersInGroupAndSubGroups(int groupId, string query)
        {
            return Printers(MemberIds(GroupIds(groupId, false)), true, query).Count;
        }

        public List<IBrareTraModelBase> GetPrintersNotInGroup(int groupId, string query, int pageNumber, int pageSize)
        {
            // Only the group itself is checked, so a printer that sits only in a sub group is
            // still listed as not in the group.
            return Page(Printers(MemberIds(GroupIds(groupId, true)), false, query), pageNumber, pageSize);
        }

        public int GetCountPrintersNotInGroup(int groupId, string query)
        {
            return Printers(MemberIds(GroupIds(groupId, true)), false, query).Count;
        }
        #endregion

        /// <summary>
        /// The groups whose name holds the text, in any case (the rule editors' group named by its name).
        /// </summary>
        public List<Group> FindGroupsWithName(string name)
        {
            // Stored names are trimmed and lowercased but the search text is only lowercased, so
            // "lab" matches " Lab 2 ". A null name throws NullReferenceException.
            return GetAllGroups().Where(g => g.Name.Trim().ToLower().Contains(name.ToLower())).ToList();
        }

        public List<Group> ListGroups(string searchTerm, PagingInfo pager, int? companyId, bool autoContains)
        {
            // A null search term becomes empty, and an empty term matches every name under both
            // Contains and StartsWith.
            string term = (searchTerm ?? "").ToLower();
            // autoContains true matches the term anywhere in the name; false matches it only at
            // the start. The result is sorted by name before paging.
            List<Group> found = GetAllGroups().Where(g => autoContains ? g.Name.ToLower().Contains(term) : g.Name.ToLower().StartsWith(term)).OrderBy(g => g.Name).ToList();
            // added to what the pager counts already: the job search's typeaheads list the users
            // or printers found, then the groups, on one pager
            pager.TotalItems += found.Count;
            // PageIndex is 0-based here, unlike Page above: PageIndex 1 with PageSize 20 skips 20
            // and takes up to 20. A null pager throws NullReferenceException.
            return found.Skip(pager.PageIndex * pager.PageSize).Take(pager.PageSize).ToList();
        }

        #region Not kept here
        /// <summary>
        /// These interface members always throw NotSupportedException.
        /// </summary>
        public Group GetRoot(PAGroupMembershipType type) { throw new NotSupportedException(); }
        public List<Group> ListParentsForGroup(int groupId) { throw new NotSupportedException(); }
        public List<Group> Search(GroupSearchCriteria criteria, PagingInfo pageInfo, out int totalCount, bool autoContains = false) { throw new NotSupportedException(); }
        public ValidateResult Move(int sourceGroupId, int destinationGroupId) { throw new NotSupportedException(); }
        public void ImportDirectoryStructureForOU(List<string> topLevelOus, bool deleteExistingDirectoryGroups, string domain) { throw new NotSupportedException(); }
        public void ImportDirectoryStructureForSecurityGroups(List<string> topLevelGroups, bool deleteExistingDirectoryGroups, string domain) { throw new NotSupportedException(); }
        public void ImportDirectoryStructureForDirectoryAttribute(string attributeName, bool deleteExistingDirectoryGroups, string domain) { throw new NotSupportedException(); }
        public bool NameIsUnique(int parentGroupId, string name, PAGroupMembershipType type) { throw new NotSupportedException(); }
        public bool NameIsUnique(int parentGroupId, string name, PAGroupMembershipType type, int groupId) { throw new NotSupportedException(); }
        #endregion
    }
}
