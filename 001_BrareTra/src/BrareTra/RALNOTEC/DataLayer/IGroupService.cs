using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Interface to all business logic relating to <see cref="Group"/> entities in the system.
	/// </summary>
	public interface IGroupService
	{
        /// <summary>
        /// Gets a single <see cref="Group"/> from the system.
        /// </summary>
        Group Get(int groupId);

        /// <summary>
        /// The <see cref="Group"/> of the id (<see cref="Get"/>), as the groups screen and the
        /// directory user importer ask for it.
        /// </summary>
        Group GetGroup(int groupId);

        /// <summary>
        /// Gets the "root" <see cref="Group"/> of a specific <see cref="PAGroupMembershipType"/> from the system.
        /// </summary>
        /// <remarks>All internal "sub groups" created will have a parent (no orphans), but there can be multiple roots, one per membership type</remarks>
        Group GetRoot(PAGroupMembershipType type);

        /// <summary>
		/// Gets a list of all <see cref="Group">Groups</see>, of all membership types that a specified user is a member of,either directly or indirectly, from the system.
		/// </summary>
		/// <remarks>This list will include groups the printer belongs to as a result of a direct membership, and groups the printer belongs to indirectly as a result of its group membership closer to the tree root.</remarks>
		List<Group> ListMembershipsForUser(int userId, bool immediateOnly = false);

        /// <summary>
        /// Gets a list of all <see cref="Group">Groups</see>, of all membership types that a specified printer is a member of, either directly or indirectly, from the system.
        /// </summary>
        /// <remarks>This list will include groups the printer belongs to as a result of a direct membership, and groups the printer belongs to indirectly as a result of its group membership closer to the tree root.</remarks>
        List<Group> ListMembershipsForPrinter(int printerId, bool immediateOnly = false);

        /// <summary>
        /// Gets a list of all <see cref="Group">Groups</see>, of all membership types that are children of a specified group, either directly or indirectly, from the system.
        /// </summary>
        /// <remarks>This list will include groups the printer belongs to as a result of a direct membership, and groups the printer belongs to indirectly as a result of its group membership closer to the tree root.</remarks>
        List<Group> ListChildrenForGroup(int groupId, bool immediateOnly = false);

        /// <summary>
        /// Gets a list of all <see cref="Group">Groups</see>, of all membership types that are the parents of a specified group, either directly or indirectly, from the system.
        /// </summary>
        /// <remarks>This list will include groups the printer belongs to as a result of a direct membership, and groups the printer belongs to indirectly as a result of its group membership closer to the tree root.</remarks>
        List<Group> ListParentsForGroup(int groupId);

        /// <summary>
        /// Gets a list of all <see cref="Group">Groups</see> of a specific <see cref="PAGroupMembershipType"/> from the system. 
        /// </summary>
        List<Group> List(PAGroupMembershipType type);

        /// <summary>
        /// Gets a list of <see cref="Group">Groups</see> matching a given search criteria.
        /// </summary>
        /// <remarks>if  <paramref name="autoContains"/> is set to FALSE, then, if the search term contains an asterisk, the query uses the LIKE operator.</remarks>
        List<Group> Search(GroupSearchCriteria criteria, PagingInfo pageInfo, out int totalCount, bool autoContains = false);

        /// <summary>
        /// The groups (of users and of printers; groups belong to no company here) whose names hold the
        /// term (start with it unless autoContains), by name, the pager's page of them; their count added to its TotalItems.
        /// </summary>
        List<Group> ListGroups(string searchTerm, PagingInfo pager, int? companyId, bool autoContains);

        /// <summary>
        /// Registers a new "subgroup" in the system.
        /// </summary>
        /// <remarks>Sub groups must have a parent. This method will regiseter the new sub group, provided the name is unique and subject to business rules</remarks>
        ValidateResult Create(Group toCreate);
		
        /// <summary>
        /// Updates a existing "subgroup" in the system.
        /// </summary>
        /// <remarks>Sub groups must have a parent. This method will update the sub group, provided the name is unique and subject to business rules</remarks>
        ValidateResult Update(Group toUpdate);
		
        /// <summary>
        /// Deletes an existing "subgroup" in the system.
        /// </summary>
        ValidateResult Delete(int groupId);
		
        /// <summary>
        /// Moves a specified "subgroup", and any dependent sub-children, to a different parent in order to maintain the Group Tool tree hierarchy.
        /// </summary>
        /// <remarks>The method performs some basic checks, in order to determine it is OK to move an object, and ensure all circular references are maintained.</remarks>
        ValidateResult Move(int sourceGroupId, int destinationGroupId);

        /// <summary>
        /// Imports existing groups from the Active Directory, using the provided "OU" structure.
        /// </summary>
        void ImportDirectoryStructureForOU(List<string> topLevelOus, bool deleteExistingDirectoryGroups, string domain);

        /// <summary>
        /// Imports existing groups from the Active Directory, using the provided "security group" structure.
        /// </summary>
        void ImportDirectoryStructureForSecurityGroups(List<string> topLevelGroups, bool deleteExistingDirectoryGroups, string domain);

        /// <summary>
        /// Imports existing groups from the Active Directory, using the provided "directory attribute" structure.
        /// </summary>
        void ImportDirectoryStructureForDirectoryAttribute(string attributeName, bool deleteExistingDirectoryGroups, string domain);

        /// <summary>
        /// Indicates if a given "subgroup" has additional child sub-groups.
        /// </summary>
        bool HasChildren(int groupId);

        /// <summary>
        /// Indicates if a given "subgroup" name is unique within the application data space.
        /// </summary>
        bool NameIsUnique(int parentGroupId, string name, PAGroupMembershipType type);

        /// <summary>
        /// Indicates if a given "subgroup" name is unique within the application data space.
        /// </summary>
        /// <remarks>This is a slightly slower version of the method, which is used when ammending a group rather than CREATING one. It excludes consideration for the group id provided, which maybe returned as a duplicate group by the name search.</remarks>
        bool NameIsUnique(int parentGroupId, string name, PAGroupMembershipType type, int groupId);
		
        /// <summary>
        /// Gets a list of groups that have the same name in the system.
        /// </summary>
        /// <remarks>this method is typically used in importing scenarios, where we need to determine if a Windows Group Name exists in multiple domains.</remarks>
        List<Group> FindGroupsWithName(string name);

        /// <summary>
        /// Gets the directory settings of a <see cref="Group"/>; null when it has none.
        /// </summary>
        DirectoryGroupSettings GetDirectoryGroupSetting(int groupId);

        /// <summary>
        /// Gets every <see cref="Group"/> of both membership types, each with its depth, parent and sub groups.
        /// </summary>
        List<Group> GetAllGroups();

        /// <summary>
        /// Adds a member (a user to a user group, a printer to a printer group); false when the group does not exist.
        /// </summary>
        bool AddPrinterToGroup(int objectId, int groupId);

        /// <summary>
        /// Adds the user to the user group (AddPrinterToGroup with the group first); false when the group does not exist.
        /// </summary>
        bool AddUserToGroup(int groupId, int userId);

        /// <summary>
        /// Removes a member from a group; false when it was no member.
        /// </summary>
        bool RemovePrinterFromGroup(int objectId, int groupId);

        /// <summary>
        /// Moves every member of one group into another.
        /// </summary>
        void MovePrintersToGroup(int sourceGroupId, int destinationGroupId);

        // Pages of a group's members and of the users/printers outside it (pageNumber counts from 1;
        // query matches part of a user's network or display name, a printer's name).
        List<IBrareTraModelBase> GetUsersInGroup(int groupId, bool immediateOnly, string query, int pageNumber, int pageSize);
        List<IBrareTraModelBase> GetUsersWithPrintersInGroup(int groupId, string query, int pageNumber, int pageSize);
        List<IBrareTraModelBase> GetUsersWithPrintersInGroupAndSubGroups(int groupId, string query, int pageNumber, int pageSize);
        int GetCountUsersWithPrintersInGroup(int groupId, string query);
        int GetCountUsersWithPrintersInGroupAndSubGroups(int groupId, string query);
        List<IBrareTraModelBase> GetUsersNotInGroup(int groupId, bool immediateOnly, string query, int pageNumber, int pageSize);
        int GetCountUsersNotInGroup(int groupId, bool immediateOnly, string query);
        List<IBrareTraModelBase> GetPrintersInGroup(int groupId, string query, int pageNumber, int pageSize);
        List<IBrareTraModelBase> GetPrintersInGroupAndSubGroups(int groupId, string query, int pageNumber, int pageSize);
        int GetCountPrintersInGroup(int groupId, string query);
        int GetCountPrintersInGroupAndSubGroups(int groupId, string query);
        List<IBrareTraModelBase> GetPrintersNotInGroup(int groupId, string query, int pageNumber, int pageSize);
        int GetCountPrintersNotInGroup(int groupId, string query);
	}
}
