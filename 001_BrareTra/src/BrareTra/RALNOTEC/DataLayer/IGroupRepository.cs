using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Interface to the <see cref="Group"/> data store.
	/// </summary>
	public interface IGroupRepository
	{
		/// <summary>
		/// Gets a <see cref="Group"/> from the data store using its Id.
		/// </summary>
		Group Get(int groupId, bool deepLoad = false);

		/// <summary>
		/// Gets a <see cref="Group"/> from the data store, using its "unique" properties; name, Type, Parent groupId.
		/// </summary>
		Group Get(string name, PAGroupMembershipType type, int parentGroupId);

		/// <summary>
		/// Gets the parent of a given <see cref="Group"/>, assuming one exists, from the data store, using its Id.
		/// </summary>
		/// <remarks>If the group does not have a parent, the method returns NULL</remarks>
		Group GetParent(int groupId);

		/// <summary>
		/// Gets the root Group of the tree for one membership type. Each PAGroupMembershipType has
		/// its own root, so callers must pass the type that matches the tree they are working in; a
		/// root found for one type is never the parent of groups of another type. Every sub group
		/// has a parent, so walking up with GetParent from any group ends at the group this
		/// returns, and GetParent on that group returns NULL. Use IsRoot to test a known id rather
		/// than comparing against this call.
		/// </summary>
		Group GetRoot(PAGroupMembershipType type);
		
		///<summary>
		/// Lists all <see cref="Group">Groups</see>, of all <see cref="PAGroupMembershipType">types</see> that a user belongs to (either directly or indirectly), from the data store.
		///</summary>
		/// <remarks>This list will include groups the user should see as a result of a direct membership, and
		/// groups the user should see indirectly as a result of their group membership closer to the tree root .</remarks>
		List<Group> ListAllForUser(int userId);

		/// <summary>
		/// Gets a list of all <see cref="Group">Groups</see>, of all <see cref="PAGroupMembershipType">types</see> that a user is an immediate member of, from the data store.
		/// </summary>
		List<Group> ListImmediateForUser(int userId);

		/// <summary>
		/// Gets a list of all <see cref="Group">Groups</see>, of all <see cref="PAGroupMembershipType">types</see> that a printer is a member of, either directly or indirectly, from the data store.
		/// </summary>
		/// <remarks>This list will include groups the printer belongs to as a result of a direct membership, and
		/// groups the printer belongs to indirectly as a result of its group membership closer to the tree root.</remarks>
		List<Group> ListAllForPrinter(int printerId);

		/// <summary>
		/// Gets a list of all <see cref="Group">Groups</see>, of all <see cref="PAGroupMembershipType">types</see> that a printer is an immediate member of, from the data store.
		/// </summary>
		List<Group> ListImmediateForPrinter(int printerId);


		/// <summary>
		/// Gets a list of all <see cref="Group">Groups</see>, of all <see cref="PAGroupMembershipType">types</see> that are children of a given group (either directly or indirectly), from the data store.
		/// </summary>
		/// <remarks>This list will include children of the group as a result of a direct and indirect membership.</remarks>
		List<Group> ListAllChildren(int groupId);

		/// <summary>
		/// Gets a list of all <see cref="Group">Groups</see>, of all <see cref="PAGroupMembershipType">types</see> that are an immediate children of a given group, from the data store.
		/// </summary>
		List<Group> ListImmediateChildren(int groupId);

		/// <summary>
		/// Gets a list of all <see cref="Group">Groups</see>, of all <see cref="PAGroupMembershipType">types</see> that are direct parent of a given group, from the data store.
		/// </summary>
		List<Group> ListParents(int groupId);


        /// <summary>
        /// Gets a list of all <see cref="Group">Groups</see> of the <see cref="PAGroupMembershipType">type</see> passed to method, from the data store.
        /// </summary>
        List<Group> List(PAGroupMembershipType type);

		/// <summary>
		///Gets a list of all <see cref="Group">Groups</see> that match a given search criteria.
		///</summary>
		/// <remarks>if  <paramref name="autoContains"/> is set to FALSE, then, if the search term contains an asterisk, the query uses the LIKE operator.</remarks>
		List<Group> ListForSearch(GroupSearchCriteria criteria, PagingInfo pageInfo, out int totalCount, bool autoContains = false);


		/// <summary>
		/// Creates a new <see cref="Group"/> in the data store.
		/// </summary>
		void Create(Group toCreate);

		/// <summary>
		/// Updates a single <see cref="Group"/> in the data store.
		/// </summary>
		void Update(Group toUpdate);

		/// <summary>
		/// Deletes a single <see cref="Group"/> in the data store.
		/// </summary>
		void Delete(int groupId);

		/// <summary>
		/// Allows the movement of a <see cref="Group"/> (and any of its children), from one location in the tree to another.
		/// </summary>
		/// <remarks>This method throws an exception if the move is a circular reference (i.e. the source and destination can not be the same, and the destination can not be a child of the source).</remarks>
		void Move(int sourceGroupId, int destinationGroupId);

		/// <summary>
		/// Gets a value indicating if a specified target <see cref="Group"/> can be moved to the specified destination, without creating a circular reference.
		/// </summary>
		bool CanMove(int sourceGroupId, int destinationGroupId);

		/// <summary>
		/// Gets a value indicating if a specified <see cref="Group"/> is the root of the group tree.
		/// </summary>
		bool IsRoot(int groupId);

		/// <summary>
		/// Gets a value indicating if a specified <see cref="Group"/> has children (i.e. branched from it).
		/// </summary>
		bool HasChildren(int groupId);

		/// <summary>
		/// Gets a value of a specified <see cref="Group"/> has already been registered in the data store.
		/// </summary>
		bool Exists(int groupId);		
	}
}
