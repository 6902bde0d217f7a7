/*
 * Imports users and their group memberships from a directory service into the local user, profile
 * and group stores. ExecuteAsync (on a thread-pool thread) and PerformImport (on the calling
 * thread) follow the same sequence. They validate options, query directory users and groups
 * according to SourceFilterType, sanitise and save the groups, then handle each network user in
 * turn: clean it, save its profiles per parent group, import and replace its groups, look up the
 * native user, and synchronise parent and primary group memberships. Membership sync compares the
 * groups stored for the user with the groups derived from the directory, unjoining the difference
 * before joining the new set. The services passed to the constructor are shared by all of these
 * steps, and most membership diagnostics are gated by the GroupMembershipProcessing suppression
 * category.
 */
using Newtonsoft.Json;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DirectoryServices;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.UserImportExport
{
    /// <summary>
    /// ActiveDirectory User Importer
    /// </summary>
    public class ActiveDirectoryUserImporter : UserImporter, ImportExport.ICustomSourceImporter
    {
        #region private

        /// <summary>
        /// Source of directory users and groups for the queries and Sanitise call in this class. It
        /// is readonly and assigned only in the service-taking constructor, so with the
        /// parameterless constructor it stays null and the first directory query throws a
        /// NullReferenceException.
        /// </summary>
        private readonly DirectoryServices.IDirectoryService _directoryService;

        /// <summary>
        /// Import / Synchronise Parent Groups
        /// </summary>
        /// <param name="networkUser"></param>
        /// <param name="user"></param>
        /// <param name="userProfile"></param>
        /// <param name="securityProfile"></param>
        /// <param name="concierge"></param>
        private void SyncParentGroups(
            NetworkUser networkUser,
            User user,
            UserProfile userProfile,
            SecurityProfile securityProfile,
            IPATaskConcierge concierge)
        {
            // When completed, add all parent groups to user.
            concierge.Diagnostic.LogDebug($"networkUse Parent Groups {JsonConvert.SerializeObject(networkUser.ParentGroups)}");

            // A non-empty DirectoryLinkedGroups ends the method before any group is imported. When
            // the list is null, the null-conditional yields null, null > 0 is false, and the sync
            // runs just as it does for an empty list.
            if (DirectoryLinkedGroups?.Count > 0)
            {
                return;
            }

            // Each directory parent group of the user goes through ImportGroup with the importer's
            // current settings. Null is passed where the main loop passes its task result, and
            // groups returned as null are dropped before the sync.
            var newGroups = networkUser
                .ParentGroups
                .Select(po =>
                {
                    return ActiveDirectoryImportUtil.ImportGroup(
                        po,
                        SourceFilterType,
                        this.DomainName,
                        AttributeName,
                        AttributeValues,
                        UserImportExportService,
                        GroupService,
                        RequestedSourceFilterType,
                        concierge,
                        null,
                        this.DummyResult,
                        this.BypassWriteLogic,
                        GroupMemberSearchOption);
                })
                .Where(g => g != null)
                .ToList();

            // No extra groups are passed, so the extraGroups parameter keeps its null default and
            // JoinExtraGroups returns at once for this call.
            SyncUserParentGroups(
                newGroups,
                user,
                userProfile,
                securityProfile,
                concierge);
        }

        /// <summary>
        /// Sync Primary Group
        /// </summary>
        /// <param name="newGroups"></param>
        /// <param name="user"></param>
        /// <param name="userProfile"></param>
        /// <param name="securityProfile"></param>
        /// <param name="concierge"></param>
        private void SyncPrimaryGroup(
            List<Group> newGroups,
            User user,
            UserProfile userProfile,
            SecurityProfile securityProfile,
            IPATaskConcierge concierge)
        {
            //Check if the network user has a primary group and whether this primary group Id matches the groupId of any of the groups that have been created or updated
            if (!HasPrimaryGroup(concierge) || user == null)
            {
                // When HasPrimaryGroup reports false, or no native user was found, nothing in
                // newGroups is touched.
                return;
            }
            // The primary group is picked by id among the groups just imported. For PrimaryGroupId
            // 7 and newGroups with ids 3, 7 and 9, the group with id 7 is chosen; if no id
            // matches, the method changes nothing.
            var primaryGroup = newGroups.FirstOrDefault(x => x.GroupId == user.PrimaryGroupId);
            if (primaryGroup != null)
            {
                //Check if the primary group of the user has not been set as the user's parent group and add the user as a parent group of this primary group
                if (userProfile != null && userProfile.PrimaryGroup != null)
                {
                    // The profile is only attached when it has its own PrimaryGroup set. The
                    // membership test is by UserProfileId, so an equal-id profile already listed,
                    // even as a different object, prevents a second entry.
                    if (!UserIsProfileMember(primaryGroup, userProfile))
                    {
                        primaryGroup.UserProfiles.Add(userProfile);
                    }
                }
                // The security profile is handled independently of the user profile, so either may
                // be attached while the other is null or has no PrimaryGroup.
                if (securityProfile != null && securityProfile.PrimaryGroup != null)
                {
                    if (!UserIsSecurityMember(primaryGroup, securityProfile))
                    {
                        primaryGroup.SecurityProfiles.Add(securityProfile);
                    }
                }
            }
        }

        /// <summary>
        /// Is user profile a member of Group?
        /// </summary>
        /// <param name="group"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        private bool UserIsProfileMember(Group group, UserProfile user)
        {
            // Identity is the UserProfileId value, not object reference, so a reloaded copy of the
            // same profile counts as a member.
            return group.UserProfiles.Any(up => up.UserProfileId == user.UserProfileId);
        }

        /// <summary>
        /// Is security profile a member of group
        /// </summary>
        /// <param name="group"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        private bool UserIsSecurityMember(Group group, SecurityProfile user)
        {
            // Identity is the SecurityProfileId value, so two distinct objects with the same id
            // are treated as the same member.
            return group
                .SecurityProfiles
                .Any(sp => sp.SecurityProfileId == user.SecurityProfileId);
        }

        /// <summary>
        /// Get the parent Groups for a user
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        private List<Group> GetUserParentGroups(User user)
        {
            // User's groups will be empty, so query for them.
            var parentGroups = GroupService.GetGroups(new Group
            {
                RuleSetId = user.RuleSetId,
                UserMemberFilterValue = $"%{user.UserName}%"
            }, false, GroupMemberSearchOption.AllUsers);

            // The result comes from the group store, not the directory. The filter pairs the
            // user's RuleSetId with the user name wrapped in percent signs (UserName "ann" gives
            // "%ann%") and searches with GroupMemberSearchOption.AllUsers. The caller reads Count
            // on the result straight away.
            return parentGroups;
        }


        /// <summary>
        /// Get all network users
        /// </summary>
        /// <param name="adSourceFilterType"></param>
        /// <param name="activeDirectoryOrganizationalUnits"></param>
        /// <param name="activeDirectoryGroups"></param>
        /// <param name="excludeChildOU"></param>
        /// <param name="attributeName"></param>
        /// <param name="attributeValues"></param>
        /// <param name="domainLdapPath"></param>
        /// <returns></returns>
        private List<NetworkUser> GetAllNetworkUsers(
            PAImportExportADSourceFilterType adSourceFilterType,
            List<string> activeDirectoryOrganizationalUnits,
            List<string> activeDirectoryGroups,
            bool excludeChildOU,
            string attributeName,
            List<string> attributeValues,
            string domainLdapPath)
        {
            // Each filter type maps to one directory query. The two whole-domain types search from
            // domainLdapPath itself, the OU types search below each listed OU, and the group type
            // collects the members of each listed group.
            switch (adSourceFilterType)
            {
                // Every user in the domain is read eagerly, with no custom attribute names
                // requested.
                case PAImportExportADSourceFilterType.AllUsersAndGroups:
                    return _directoryService.GetAllUsersV3(
                        domainLdapPath,
                        logger: null,
                        bLazyLoading: false,
                        customAttributeNames: null,
                        dtSettings: null,
                        progress: null);
                // This is the same domain-wide search as above, but the configured attribute name
                // is also requested, wrapped in a one-item list.
                case PAImportExportADSourceFilterType.AllUsersAndGroupsWithAttribute:
                    return _directoryService.GetAllUsersV3(
                        domainLdapPath,
                        logger: null,
                        bLazyLoading: false,
                        customAttributeNames: new List<string>{attributeName},
                        dtSettings: null,
                        progress: null);
                // For each OU, the search base is the OU joined to the domain path with a comma;
                // for example, "OU=A" and "DC=B" give "OU=A,DC=B". Results of all OUs are
                // concatenated in list order with no de-duplication across OUs, unlike the group
                // case below. A null OU list makes SelectMany throw ArgumentNullException.
                case PAImportExportADSourceFilterType.OUUsers:
                    return activeDirectoryOrganizationalUnits
                        .SelectMany(ou => _directoryService.GetAllUsersV3(
                            $"{ou},{domainLdapPath}",
                            logger: null,
                            bLazyLoading: false,
                            customAttributeNames: null,
                            dtSettings: null,
                            progress: null,
                            excludeChildOU: excludeChildOU))
                        .ToList();
                // This works like OUUsers, but the configured attribute name is also requested for
                // every user found.
                case PAImportExportADSourceFilterType.OUWithAttribute:
                    return activeDirectoryOrganizationalUnits
                        .SelectMany(ou => _directoryService.GetAllUsersV3(
                            $"{ou},{domainLdapPath}",
                            logger: null,
                            bLazyLoading: false,
                            customAttributeNames: new List<string> {attributeName},
                            dtSettings: null,
                            progress: null,
                            excludeChildOU: excludeChildOU))
                        .ToList();
                // This works like OUWithAttribute, with attributeValues also passed as
                // filterValues to narrow the directory query. Validate reports a null or empty OU
                // list for all three OU types.
                case PAImportExportADSourceFilterType.OUWithAttributeValues:
                    return activeDirectoryOrganizationalUnits
                        .SelectMany(ou => _directoryService.GetAllUsersV3(
                            $"{ou},{domainLdapPath}",
                            logger: null,
                            bLazyLoading: false,
                            customAttributeNames: new List<string>{attributeName},
                            filterValues: attributeValues,
                            dtSettings: null,
                            progress: null,
                            excludeChildOU: excludeChildOU))
                        .ToList();
                // Members of each listed group are fetched with the group joined to the domain
                // path. Distinct then removes repeats using NetworkUser's default equality
                // comparer, since one user can belong to several listed groups.
                case PAImportExportADSourceFilterType.GroupsUsers:
                    return activeDirectoryGroups.SelectMany(p => _directoryService
                        .GetDistinctGroupMembersV3(
                            $"{p},{domainLdapPath}",
                            logger: null,
                            progress: null,
                            dbConnectionSettings: null))
                        .Distinct()
                        .ToList();
                // Any other filter type yields null. Both callers replace a null or empty result
                // with an empty list, so the user loop then processes nobody.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the Active Directory groups.
        /// </summary>
        /// <param name="adSourceFilterType">Type of the ad source filter.</param>
        /// <param name="activeDirectoryOrganizationalUnits">The active directory organizational units.</param>
        /// <param name="groupsToSearch">The groups_to_search.</param>
        /// <param name="excludeChildOU">if set to <c>true</c> [exclude child ou].</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="attributeValues">The attribute values.</param>
        /// <param name="domainLdapPath">The domain_ LDAP path.</param>
        /// <returns></returns>
        private List<Group> GetActiveDirectoryGroups(
            PAImportExportADSourceFilterType adSourceFilterType,
            List<string> activeDirectoryOrganizationalUnits,
            List<string> groupsToSearch,
            bool excludeChildOU,
            string attributeName,
            List<string> attributeValues,
            string domainLdapPath)
        {
            // The list starts empty, so a filter type without a case returns an empty list rather
            // than null. That lets both callers read Count directly.
            var newGroupList = new List<Group>();
            switch (adSourceFilterType)
            {
                // Both whole-domain filter types take every group in the domain; the attribute
                // settings play no part in group selection here.
                case PAImportExportADSourceFilterType.AllUsersAndGroups:
                    newGroupList = _directoryService.GetDomainGroupsV3(
                        domainLdapPath,
                        logger: null,
                        progress: null,
                        dtSettings: null);
                    break;
                case PAImportExportADSourceFilterType.AllUsersAndGroupsWithAttribute:
                    newGroupList = _directoryService.GetDomainGroupsV3(
                        domainLdapPath,
                        logger: null,
                        progress: null,
                        dtSettings: null);
                    break;
                // For the OU types, each OU string is passed to GetOuGroupsV3 as given. Unlike the
                // user query, the domain path is not appended. The groups of all OUs are
                // concatenated.
                case PAImportExportADSourceFilterType.OUUsers:
                    newGroupList = activeDirectoryOrganizationalUnits
                        .SelectMany(ou => _directoryService.GetOuGroupsV3(
                            ou,
                            logger: null,
                            progress: null,
                            dtSettings: null))
                        .ToList();
                    break;
                // This is the same OU group query as OUUsers; the attribute name and values are
                // only used when selecting users.
                case PAImportExportADSourceFilterType.OUWithAttribute:
                    newGroupList = activeDirectoryOrganizationalUnits
                        .SelectMany(ou => _directoryService.GetOuGroupsV3(
                            ou,
                            logger: null,
                            progress: null,
                            dtSettings: null))
                        .ToList();
                    break;
                // The attribute values narrow users only; groups are still every group found under
                // the listed OUs.
                case PAImportExportADSourceFilterType.OUWithAttributeValues:
                    newGroupList = activeDirectoryOrganizationalUnits
                        .SelectMany(ou => _directoryService.GetOuGroupsV3(
                            ou,
                            logger: null,
                            progress: null,
                            dtSettings: null))
                        .ToList();
                    break;
                case PAImportExportADSourceFilterType.GroupsUsers:
                    // A null group list falls back to all domain groups. An empty list instead
                    // takes the ForEach below and returns no groups.
                    if (groupsToSearch == null)
                    {
                        newGroupList = _directoryService.GetDomainGroupsV3(
                            domainLdapPath,
                            logger: null,
                            progress: null,
                            dtSettings: null);
                        break;
                    }

                    // Each named group contributes its hierarchy from GetGroupHierarchyV3. Results
                    // are appended without de-duplication, so a group reached from two listed
                    // groups may appear twice before Sanitise.
                    groupsToSearch.ForEach(group =>
                    {
                        var foundGoups = _directoryService.GetGroupHierarchyV3(
                            group,
                            domainLdapPath,
                            logger: null,
                            progress: null,
                            dbConnectionSettings: null);
                        newGroupList.AddRange(foundGoups);
                    });
                    break;
            }
            return newGroupList;
        }

        /// <summary>
        /// New Groups Filter: This is used to determine whether the group that is being created will be created with any parent groups or not
        /// </summary>
        /// <param name="radSourceType"></param>
        /// <param name="activeDirectoryOrganizationalUnits"></param>
        /// <returns></returns>
        private bool NewGroupsSourceFilterType(
            PAImportExportADSourceFilterType radSourceType,
            List<string> activeDirectoryOrganizationalUnits)
        {
            // The result becomes the second argument to Sanitise. It is true for the OU and
            // group-scoped filter types, and false for the whole-domain types and for any value
            // without a case.
            switch (radSourceType)
            {
                case PAImportExportADSourceFilterType.AllUsersAndGroups:
                case PAImportExportADSourceFilterType.AllUsersAndGroupsWithAttribute:
                    return false;
                case PAImportExportADSourceFilterType.OUWithAttribute:
                case PAImportExportADSourceFilterType.OUWithAttributeValues:
                case PAImportExportADSourceFilterType.OUUsers:
                case PAImportExportADSourceFilterType.GroupsUsers:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Sync Parent Groups.
        /// </summary>
        /// <param name="newGroups">New Groups</param>
        /// <param name="user">User</param>
        /// <param name="userProfile">User Profile</param>
        /// <param name="securityProfile">Security Profile</param>
        /// <param name="concierge">PATaskConcierge</param>
        /// <param name="extraGroups">ExtraGroups</param>
        private void SyncUserParentGroups(
            List<Group> newGroups,
            User user,
            UserProfile userProfile,
            SecurityProfile securityProfile,
            IPATaskConcierge concierge,
            List<Group> extraGroups = null)
        {
            // This start marker goes to the task logger without a suppression check.
            // HandleNoGroupsPreviouslyJoined then writes it to ILog and, unless
            // GroupMembershipProcessing is suppressed, to the task logger again.
            concierge.Diagnostic.LogDebug("**Beginning user group sync**");

            var logger = concierge.Diagnostic;

            HandleNoGroupsPreviouslyJoined(logger);

            // A null native user ends the sync after the start logging. Neither unjoining nor
            // joining runs, and the profile arguments are ignored.
            if (user == null)
            {
                return;
            }

            // Bring the User's groups in from the database.
            List<Group> userParentGroups = GetUserParentGroups(user);

            // GetUserParentGroups must return a list, not null, because its Count is read here.
            logger.LogDebug($"userparentGroups count: {userParentGroups.Count}" );

            // Display the parent group names for the user.
            LoggingParentGroupMembership(user, userParentGroups, logger);

            // Log the profile membership of the new groups.
            UpdateUserProfileParentGroups(newGroups, userProfile, securityProfile, logger);

            // Establish a list of groups to which the User no longer belongs
            // so that the differences can be removed.
            var removeGroups = userParentGroups
                .Where(up => !newGroups.Any(g => g.GroupId == up.GroupId))
                .ToList();

            // The list above keeps stored groups whose GroupId is absent from newGroups. Stored
            // ids 1, 2 and 3 with new ids 2 and 4 give groups 1 and 3 to remove, while groups 2
            // and 4 are joined below.
            logger.LogDebug($"Groups to remove memberships from: {JsonConvert.SerializeObject(removeGroups)}");
            // Unjoin, join and extra-join run in that order. The first two see disjoint groups,
            // since removeGroups excludes every id in newGroups. A group kept across runs (id 2
            // above) is only re-joined, and the join helpers skip profiles already listed by id.
            logger.LogDebug($"New Groups to this User: {JsonConvert.SerializeObject(newGroups)}");

            // Remove memberships the user should not have.
            UnjoinGroups(removeGroups, user, userProfile, securityProfile, logger);

            // Join all groups to which the User should belong
            JoinGroups(newGroups, user, userProfile, securityProfile, logger);

            // Add extra groups to which the User should belong as well.
            // These are the group to which the User was also linked.
            JoinExtraGroups(extraGroups, user, userProfile, securityProfile, logger);
        }

        /// <summary>
        /// Logging information about the parent group membership.
        /// </summary>
        /// <param name="user">User</param>
        /// <param name="userParentGroups">User's parent groups</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        private void LoggingParentGroupMembership(User user, List<Group> userParentGroups, IPATaskLogger logger)
        {
            // Returns before any output when GroupMembershipProcessing is suppressed; otherwise
            // each stored group name is written on its own line under the user's name.
            if (logger.SuppressDiagnosticsMessageCategory(PAImportExportTasksDiagnostic.GroupMembershipProcessing)) return;

            logger.LogDebug($"User: {user.UserName} Current Parent Group Memberships");
            userParentGroups.ForEach(g =>
            {
                logger.LogDebug($"{g.GroupName}");
            });
        }

        /// <summary>
        /// Log the start of the user group sync.
        /// </summary>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        private void HandleNoGroupsPreviouslyJoined(IPATaskLogger logger)
        {
            // This line is written to the ILog sink regardless of suppression; only the
            // task-logger copy below respects the GroupMembershipProcessing category.
            ILog().Debug("**Beginning user group sync**");

            if (logger.SuppressDiagnosticsMessageCategory(PAImportExportTasksDiagnostic.GroupMembershipProcessing)) return;
            logger.LogDebug("**Beginning user group sync**");
        }

        /// <summary>
        /// Log the profile membership of the new groups.
        /// </summary>
        /// <param name="newGroups">New Groups for User</param>
        /// <param name="userProfile">UserProfile</param>
        /// <param name="securityProfile">SecurityProfile</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        private void UpdateUserProfileParentGroups(
            List<Group> newGroups,
            UserProfile userProfile,
            SecurityProfile securityProfile,
            IPATaskLogger logger)
        {
            // Only writes log lines and changes no group or profile. For each group, it prints a
            // separator line, the group name and the group's UserProfiles serialised as JSON.
            if (logger.SuppressDiagnosticsMessageCategory(PAImportExportTasksDiagnostic.GroupMembershipProcessing)) return;
            logger.LogDebug("UserProfileMemberOf");
            newGroups.ForEach(g =>
            {
                logger.LogDebug("////////////");
                logger.LogDebug(g.GroupName);
                logger.LogDebug(JsonConvert.SerializeObject(g.UserProfiles));
            });
        }

        /// <summary>
        /// Unjoin Groups to which the User will no longer belong.
        /// </summary>
        /// <param name="removeGroups"></param>
        /// <param name="user"></param>
        /// <param name="userProfile"></param>
        /// <param name="securityProfile"></param>
        /// <param name="logger"></param>
        private void UnjoinGroups(
            List<Group> removeGroups,
            User user,
            UserProfile userProfile,
            SecurityProfile securityProfile,
            IPATaskLogger logger)
        {
            // For each group being left, the group is first passed to GroupService.AddGroup, then
            // the user profile, security profile and end user are detached in that order. Each
            // profile helper returns on its own null profile, but user must be non-null, which
            // SyncUserParentGroups ensures.
            removeGroups
                .ForEach(p =>
                {
                    GroupService.AddGroup(p);

                    UnjoinProfileFromGroup(userProfile, logger, p);
                    UnjoinSecurityFromGroup(securityProfile, logger, p);
                    UnjoinEndUserFromGroup(user, logger, p);
                });
        }

        /// <summary>
        /// Unjoin User profile from parent group.
        /// </summary>
        /// <param name="userProfile">User Profile</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        /// <param name="p">Group to which user no longer belongs</param>
        private void UnjoinProfileFromGroup(UserProfile userProfile, IPATaskLogger logger, Group p)
        {
            // A null profile leaves the group untouched and nothing is logged.
            if (userProfile == null)
            {
                return;
            }

            // A profile with a PrimaryGroup goes through the primary removal for any group it
            // leaves, whichever group that is. Only profiles without one go through the id-based
            // regular removal.
            if (userProfile?.PrimaryGroup != null)
            {
                UnjoinProfilePrimaryFromParentGroup(userProfile, logger, p);
                return;
            }

            UnjoinRegularProfileFromParentGroup(userProfile, logger, p);
        }

        /// <summary>
        /// Unjoin Security from parent group.
        /// </summary>
        /// <param name="securityProfile">SecurityUserProfile</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        /// <param name="p">Group to which user no longer belongs</param>
        private void UnjoinSecurityFromGroup(SecurityProfile securityProfile, IPATaskLogger logger, Group p)
        {
            // A null security profile leaves the group untouched.
            if (securityProfile == null)
            {
                return;
            }

            // The same choice as for user profiles applies: a set PrimaryGroup selects the primary
            // removal for every group left, otherwise the regular path runs.
            if (securityProfile?.PrimaryGroup != null)
            {
                UnjoinSecurityPrimaryFromParentGroup(securityProfile, logger, p);
                return;
            }

            UnjoinRegularSecurityFromParentGroup(securityProfile, logger, p);
        }

        /// <summary>
        /// Unjoin End User from parent group.
        /// </summary>
        /// <param name="user">User</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        /// <param name="group">Group to which user no longer belongs</param>
        private void UnjoinEndUserFromGroup(User user, IPATaskLogger logger, Group group)
        {
            // The end user is matched by UserName, not by id, and only the first match is taken.
            // DeletePreviousGroupMembership removes it and then calls the overload taking (User,
            // Group, IPATaskLogger), which clears the group's primary end-user list and any
            // further same-named entry.
            if (group.EndUsers.Any(eu => eu.UserName == user.UserName))
            {
                var eu = group.EndUsers.First(i => i.UserName == user.UserName);
                DeletePreviousGroupMembership(group, eu, logger);
                // An end-user entry that is itself a Group is a nested group. UpdateParentGroup
                // then clears the links between it and the group being left, in both directions.
                var euGroup = eu as Group;
                if (euGroup != null)
                {
                    UpdateParentGroup(logger, euGroup, group);
                }
            }
        }

        /// <summary>
        /// Delete Previous Group Membership.
        /// </summary>
        /// <param name="group">Group</param>
        /// <param name="endUser">End User</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        private void DeletePreviousGroupMembership(Group group, User endUser, IPATaskLogger logger)
        {
            // Removal here is of the exact entry found by name. The overload called next differs
            // from the three-argument UnjoinEndUserFromGroup above only in parameter order.
            group.EndUsers.Remove(endUser);
            UnjoinEndUserFromGroup(endUser, group, logger);
        }

        /// <summary>
        /// Unjoin regular profile from parent group.
        /// </summary>
        /// <param name="userProfile">User Profile</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        /// <param name="g">Group to which user no longer belongs</param>
        private void UnjoinRegularProfileFromParentGroup(UserProfile userProfile, IPATaskLogger logger, Group g)
        {
            // The profile is located by UserProfileId, so a different object for the same profile
            // still matches. A profile not listed ends the method before any service call or
            // logging.
            var idx = g.UserProfiles.FindIndex(up => up.UserProfileId == userProfile.UserProfileId);

            if (idx < 0)
            {
                return;
            }

            // Removing from UserProfiles first means a repeated call for the same group finds
            // index -1 and stops at the check above.
            g.UserProfiles.RemoveAt(idx);

            // Reached from UnjoinProfileFromGroup only when PrimaryGroup is null, so
            // UnjoinProfileFromParentGroup takes its regular branch and calls the profile
            // service's regular unjoin.
            UnjoinProfileFromParentGroup(g, userProfile, logger);

            LogDdebugMessageIfAllowed(g, logger);
        }

        /// <summary>
        /// Unjoin Regular Profile from Parent Group.
        /// </summary>
        /// <param name="g">Group</param>
        /// <param name="userProfile">UserProfile</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        private void UnjoinProfileFromParentGroup(Group g, UserProfile userProfile, IPATaskLogger logger)
        {
            // Chooses the primary or regular member list by whether the profile currently has a
            // PrimaryGroup; the group's id is not compared with PrimaryGroupId.
            if (userProfile.PrimaryGroup != null)
            {
                UnjoinProfileFromPrimaryParentGroup(g, userProfile, logger);
                return;
            }

            UnjoinProfileFromRegularParentGroup(g, userProfile, logger);
        }

        /// <summary>
        /// Unjoin Profile from Primary Parent Group.
        /// </summary>
        /// <param name="g">Group</param>
        /// <param name="userProfile">UserProfile</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        private void UnjoinProfileFromPrimaryParentGroup(Group g, UserProfile userProfile, IPATaskLogger logger)
        {
            // List.Remove uses UserProfile's Equals (reference equality unless overridden). The
            // service call below runs whether or not an entry was removed.
            g.PrimaryMemberProfiles.Remove(userProfile);

            UserProfileService.UnjoinPrimaryParentGroup(g, userProfile);

            // The message is written only when GroupMembershipProcessing is not suppressed; the
            // list and service changes happen either way.
            if (LogDiagnosticMessage(logger))
            {
                logger.LogDebug($"Group: {g.GroupName} : Unjoining user \"{userProfile.UserName}\" parent group");
            }
        }

        /// <summary>
        /// Unjoin Profile from Regular Parent Group.
        /// </summary>
        /// <param name="g">Group</param>
        /// <param name="userProfile">UserProfile</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        private void UnjoinProfileFromRegularParentGroup(Group g, UserProfile userProfile, IPATaskLogger logger)
        {
            // This mirrors the primary variant for the regular member list: the in-memory removal
            // comes first, then the profile service's regular unjoin.
            g.RegularMemberProfiles.Remove(userProfile);

            UserProfileService.UnjoinRegularParentGroup(g, userProfile);

            if (LogDiagnosticMessage(logger))
            {
                logger.LogDebug($"Group: {g.GroupName} : Unjoining user \"{userProfile.UserName}\" parent group");
            }
        }

        /// <summary>
        /// Unjoin Security Primary from Parent Group.
        /// </summary>
        /// <param name="securityProfile">SecurityProfile</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        /// <param name="p">Group to which user no longer belongs</param>
        private void UnjoinSecurityPrimaryFromParentGroup(SecurityProfile securityProfile, IPATaskLogger logger, Group p)
        {
            // The security profile leaves the primary member list first;
            // SecurityProfileService.UnjoinPrimaryParentGroup is called even if the list held no
            // equal entry.
            p.PrimaryMemberSecurityProfiles.Remove(securityProfile);

            SecurityProfileService.UnjoinPrimaryParentGroup(p, securityProfile);

            if (LogDiagnosticMessage(logger))
            {
                logger.LogDebug($"Group: {p.GroupName} : Unjoining profile \"{securityProfile.Name}\" parent group");
            }
        }

        /// <summary>
        /// Unjoin Regular Security from Parent Group.
        /// </summary>
        /// <param name="securityProfile">SecurityProfile</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        /// <param name="p">Group to which user no longer belongs</param>
        private void UnjoinRegularSecurityFromParentGroup(SecurityProfile securityProfile, IPATaskLogger logger, Group p)
        {
            // Regular security membership is removed from the list, then through
            // SecurityProfileService; the log names the profile by its Name rather than a user
            // name.
            p.RegularMemberSecurityProfiles.Remove(securityProfile);

            SecurityProfileService.UnjoinRegularParentGroup(p, securityProfile);

            if (LogDiagnosticMessage(logger))
            {
                logger.LogDebug($"Group: {p.GroupName} : Unjoining profile \"{securityProfile.Name}\" parent group");
            }
        }

        /// <summary>
        /// Update Parent Group.
        /// </summary>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        /// <param name="group">Group to which the user no longer belongs</param>
        /// <param name="parentGroup">Current parent group</param>
        private void UpdateParentGroup(IPATaskLogger logger, Group group, Group parentGroup)
        {
            // Primary membership is cleared before regular membership. Both helpers find the
            // nested group among end users by comparing user names with a group name.
            UpdatePrimaryGroup(group, logger, parentGroup);
            UpdatePublicGroups(group, logger, parentGroup);
        }


        /// <summary>
        /// Update Primary Group for the the Group to which the user no longer belongs.
        /// </summary>
        /// <param name="group">Group to which use no longer belongs</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        /// <param name="parentGroup">Current parent group</param>
        private void UpdatePrimaryGroup(Group group, IPATaskLogger logger, Group parentGroup)
        {
            // In the parent's PrimaryMemberEndUsers, the nested group is found by comparing
            // UserName with its GroupName. Only the first match is removed from the list.
            if (parentGroup.PrimaryMemberEndUsers.Any(pmeu => pmeu.UserName == group.GroupName))
            {
                var ug = parentGroup
                    .PrimaryMemberEndUsers.First(pmeu => pmeu.UserName == group.GroupName);

                parentGroup.PrimaryMemberEndUsers.Remove(ug);

                // The nested group is passed where a User is expected. Since ug.UserName equals
                // group.GroupName, this removes from the nested group's MemberOf every entry
                // carrying that same name.
                UnjoinUser(group, ug);
                if (LogDiagnosticMessage(logger))
                {
                    var diagMsg = $"Group: {parentGroup.GroupName} : Unjoining user group \"{ug.UserName}\" primary parent group";

                    logger.LogDebug(diagMsg);
                }
            }
        }

        /// <summary>
        /// Remove a Group from a User's List Of Memebrso.
        /// </summary>
        /// <param name="user">User</param>
        /// <param name="userOrGroup">User or Group</param>
        private void UnjoinUser(User user, User userOrGroup)
        {
            // All entries with a matching UserName are removed, not only the first, and no match
            // is a no-op. The comparison is by name only, so a user and a group with the same name
            // are treated alike.
            user.MemberOf.RemoveAll(mo => mo.UserName == userOrGroup.UserName);
        }

        /// <summary>
        /// Update Public Groups to remove associated parent groups.
        /// </summary>
        /// <param name="group">Group to which user no longer belongs</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        /// <param name="parentGroup">Parent Group</param>
        private void UpdatePublicGroups(Group group, IPATaskLogger logger, Group parentGroup)
        {
            // This looks in the nested group's own EndUsers for an entry named like the parent
            // group and removes it. UnjoinUser then drops from that entry's MemberOf every item
            // whose UserName equals the nested group's UserName.
            if (group.EndUsers.Any(eu => eu.UserName == parentGroup.GroupName))
            {
                var ptg = group.EndUsers.Find(eu => eu.UserName == parentGroup.GroupName);
                group.EndUsers.Remove(ptg);

                UnjoinUser(ptg, group);

                if (LogDiagnosticMessage(logger))
                {
                    logger.LogDebug($"Group: {parentGroup.GroupName} : Unjoining user group \"{ptg.UserName}\" parent group");
                }
            }
        }

        /// <summary>
        /// Join Groups to which the User now belongs.
        /// </summary>
        /// <param name="newGroups">Groups to which the user now belongs</param>
        /// <param name="user">User</param>
        /// <param name="userProfile">UserProfile</param>
        /// <param name="securityProfile">SecurityProfile</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        private void JoinGroups(
            List<Group> newGroups,
            User user,
            UserProfile userProfile,
            SecurityProfile securityProfile,
            IPATaskLogger logger)
        {
            // Mirrors UnjoinGroups: each group goes through GroupService.AddGroup, then the
            // profile, security profile and end user are attached in that order. user is non-null
            // here because SyncUserParentGroups returns early otherwise.
            newGroups
               .ForEach(p =>
               {
                   GroupService.AddGroup(p);

                   JoinProfileToGroup(userProfile, logger, p);
                   JoinSecurityProfileToGroup(securityProfile, logger, p);
                   JoinEndUserToGroup(user, logger, p);
               });
        }

        /// <summary>
        /// Join User Profile to Group.
        /// </summary>
        /// <param name="userProfile">UserProfile</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        /// <param name="p">Group to which the user belongs</param>
        private void JoinProfileToGroup(UserProfile userProfile, IPATaskLogger logger, Group p)
        {
            // With a null profile, nothing is joined and nothing is logged.
            if (userProfile == null)
            {
                return;
            }

            // userProfile is non-null here. With a PrimaryGroup set, the profile joins the group
            // whose GroupId matches PrimaryGroupId as a primary member; any other group takes the
            // regular path.
            if (userProfile?.PrimaryGroup != null)
            {
                if (p.GroupId == userProfile.PrimaryGroupId)
                {
                    p.PrimaryMemberProfiles
                        .Add(userProfile);
                    // The primary add has no duplicate check and returns before logging, so the
                    // LogDdebugMessageIfAllowed summary is written only after a regular join.
                    return;
                }
            }
            // This duplicate test is by UserProfileId. An already-listed profile returns without
            // adding or logging, so repeated syncs do not grow the list.
            var userAlreadyAMember = p.UserProfiles.Any(up => up.UserProfileId == userProfile.UserProfileId);
            if (userAlreadyAMember)
            {
                return;
            }

            p.UserProfiles.Add(userProfile);

            LogDdebugMessageIfAllowed(p, logger);
        }

        /// <summary>
        /// Join Secuity Profile to Group.
        /// </summary>
        /// <param name="securityProfile">SecurityProfile</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        /// <param name="p">Group to which the user belongs</param>
        private void JoinSecurityProfileToGroup(SecurityProfile securityProfile, IPATaskLogger logger, Group p)
        {
            // A null security profile joins nothing and writes no message.
            if (securityProfile == null)
            {
                return;
            }

            // Same rule as for user profiles: the group whose GroupId matches PrimaryGroupId takes
            // the profile as a primary member; any other group takes the regular path.
            if (securityProfile?.PrimaryGroup != null && p.GroupId == securityProfile.PrimaryGroupId)
            {
                p.PrimaryMemberSecurityProfiles.Add(securityProfile);
            }
            else
            {
                var userAlreadyAMember = p.SecurityProfiles.Any(up => up.SecurityProfileId == securityProfile.SecurityProfileId);
                if (userAlreadyAMember)
                {
                    // An existing regular member returns here, so the join message is written only
                    // for a primary add or a new regular add.
                    return;
                }

                p.SecurityProfiles.Add(securityProfile);
            }
            // Reached after both a primary add and a new regular add. The message depends only on
            // the suppression category.
            LogDebugMessageJoiningProfileParentGroup(securityProfile, logger, p);
        }

        /// <summary>
        /// Log Debug Message that Profile is Joining Parent Group.
        /// </summary>
        /// <param name="securityProfile">SecurityProfile</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        /// <param name="p">Group to which the user belongs</param>
        private void LogDebugMessageJoiningProfileParentGroup( 
            SecurityProfile securityProfile,
            IPATaskLogger logger,
            Group p)
        {
            // Returns before writing when GroupMembershipProcessing is suppressed.
            if (logger.SuppressDiagnosticsMessageCategory(PAImportExportTasksDiagnostic.GroupMembershipProcessing)) return;
            logger.LogDebug($"Group: {p.GroupName} : Joining profile \"{securityProfile.Name}\" parent group");
        }

        /// <summary>
        /// Join User End User to Group.
        /// </summary>
        /// <param name="user">User</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        /// <param name="p">Group to which the user belongs</param>
        private void JoinEndUserToGroup(User user, IPATaskLogger logger, Group p)
        {
            // Looks for an entry with the same UserName already in the group's EndUsers. The
            // result is null when there is none, which EditOldParentGroup treats as nothing to
            // detach.
            var eu = p.EndUsers.FirstOrDefault(i => i.UserName == user.UserName);

            EditEndUserParentGroup(user, logger, p, eu);

            // The join message is written whether or not an old entry was found.
            LogDebugMessageJoiningEndParentGroup(user, logger, p);
        }

        /// <summary>
        /// Log Debug Message for End User joining Parent Group.
        /// </summary>
        /// <param name="user">User</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        /// <param name="p">Group to which the user belongs</param>
        private void LogDebugMessageJoiningEndParentGroup(User user, IPATaskLogger logger, Group p)
        {
            // Suppression of GroupMembershipProcessing silences this message only; the membership
            // change has already been made.
            if (logger.SuppressDiagnosticsMessageCategory(PAImportExportTasksDiagnostic.GroupMembershipProcessing)) return;
            logger.LogDebug($"Group: {p.GroupName} : Joining user \"{user.UserName}\" parent group");
        }

        /// <summary>
        /// Edit End User Parent Group.
        /// </summary>
        /// <param name="user">User</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        /// <param name="p">Group to which the user belongs</param>
        /// <param name="eu">User</param>
        private void EditEndUserParentGroup(User user, IPATaskLogger logger, Group p, User eu)
        {
            // the GroupEndUser seems to be no longer linked.
            EditOldParentGroup(user, logger, eu);
            // The group is appended to the user's MemberOf after any old link has been detached.
            user.MemberOf.Add(p);
        }

        /// <summary>
        /// Edit Old Parent Group.
        /// </summary>
        /// <param name="user">User</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        /// <param name="eu">User</param>
        private void EditOldParentGroup(User user, IPATaskLogger logger, User eu)
        {
            // No existing entry means there is no old link to clear.
            if (eu == null)
            {
                return;
            }

            // The existing entry loses memberships named after the user. The group with eu.GroupId
            // is then reloaded from the store, and the user is detached from that copy.
            eu.MemberOf.RemoveAll(mo => mo.UserName == user.UserName);

            var currentVersion = GroupService.GetGroup(eu.GroupId);

            // A group the store does not return stops the method after the in-memory cleanup
            // above.
            if (currentVersion == null)
            {
                return;
            }

            // This uses the three-argument unjoin. The reloaded group's end-user lists lose the
            // user, and on the primary path the group is saved by the overload it reaches.
            UnjoinEndUserFromGroup(user, logger, currentVersion);
        }

        /// <summary>
        /// Log Diagnostic Message if Required.
        /// </summary>
        /// <param name="p">Group</param>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        private void LogDdebugMessageIfAllowed(Group p, IPATaskLogger logger)
        {
            // A member count summary is written only when GroupMembershipProcessing is not
            // suppressed.
            if (LogDiagnosticMessage(logger))
            {
                // A group whose primary members include one specific fixed user name also gets one
                // line per regular member, with its original and current GroupId. Every other
                // group gets just the summary line.
                if (p.PrimaryMemberProfiles.Any(u => u.UserName == "jdoe"))
                {
                    logger.LogDebug($"Group: {p.GroupName}, Members: Primary:{p.PrimaryMemberProfiles.Count}, Regular:{p.RegularMemberProfiles.Count}");

                    foreach (var userProfile in p.RegularMemberProfiles)
                    {
                        logger.LogDebug(
                            $"UserProfile: {userProfile.UserName}, riginal GroupId: {userProfile.GroupId}, Current GroupId:{p.GroupId} ");
                    }
                }
                else
                {
                    logger.LogDebug($"Group: {p.GroupName}, Members: Primary:{p.PrimaryMemberProfiles.Count}, Regular:{p.RegularMemberProfiles.Count}");
                }
            }
        }


        /// <summary>
        /// Join the extra groups to which the User is linked.
        /// </summary>
        /// <param name="extraGroups"></param>
        /// <param name="user"></param>
        /// <param name="userProfile"></param>
        /// <param name="securityProfile"></param>
        /// <param name="logger"></param>
        private void JoinExtraGroups(
            List<Group> extraGroups,
            User user,
            UserProfile userProfile,
            SecurityProfile securityProfile,
            IPATaskLogger logger)
        {
            // A null extraGroups, as in the call made from SyncParentGroups, means there is
            // nothing to do.
            if (extraGroups == null)
            {
                return;
            }

            // Each continue in this loop ends all work on the current group. Any later
            // security-profile or end-user step for that group is skipped, and the next group
            // starts.
            foreach (var p in extraGroups)
            {

                if (userProfile != null)
                {
                    // An already-listed user profile moves straight to the next group, so neither
                    // the security profile nor the end user is handled for this one.
                    var userAlreadyAMember = p.UserProfiles.Any(up => up.UserProfileId == userProfile.UserProfileId);
                    if (userAlreadyAMember)
                    {
                        continue;
                    }

                    if (userProfile != null)
                    {
                        if (userProfile.PrimaryGroup != null)
                        {
                            // The primary group takes the profile as a primary member; any other
                            // group clears the profile's PrimaryGroup without adding it. With
                            // PrimaryGroupId 5 and groups 3 then 5, group 3 clears PrimaryGroup,
                            // so group 5 takes the regular branch and adds to UserProfiles.
                            if (p.GroupId == userProfile.PrimaryGroupId)
                            {
                                p.PrimaryMemberProfiles.Add(userProfile);
                            }
                            else
                            {
                                userProfile.PrimaryGroup = null;
                            }
                        }
                        else
                        {
                            p.UserProfiles.Add(userProfile);
                        }
                    }
                    // The summary is written after every profile step not skipped above, including
                    // the case where the profile's PrimaryGroup was only cleared.
                    LogDdebugMessageIfAllowed(p, logger);
                }

                if (securityProfile != null)
                {
                    // This is the same early-skip rule for security profiles: an existing member
                    // jumps to the next group, and the end-user step for this group is not
                    // reached.
                    var userAlreadyAMember = p.SecurityProfiles.Any(up => up.SecurityProfileId == securityProfile.SecurityProfileId);
                    if (userAlreadyAMember)
                    {
                        continue;
                    }

                    // This is the same primary rule as for user profiles, including clearing
                    // PrimaryGroup on the first group whose id differs from PrimaryGroupId.
                    if (securityProfile.PrimaryGroup != null)
                    {
                        if (p.GroupId == securityProfile.PrimaryGroupId)
                        {
                            p.PrimaryMemberSecurityProfiles.Add(securityProfile);
                        }
                        else
                        {
                            securityProfile.PrimaryGroup = null;
                        }
                    }
                    else
                    {
                        p.SecurityProfiles.Add(securityProfile);
                    }

                    if (logger.SuppressDiagnosticsMessageCategory(PAImportExportTasksDiagnostic.GroupMembershipProcessing)) continue;
                    logger.LogDebug($"Group: {p.GroupName} : Joining profile \"{securityProfile.Name}\" parent group");
                }

                {
                    // The end-user step runs even when both profiles are null, and matches by
                    // UserName. user is non-null because the sync returns earlier otherwise.
                    var eu = p.EndUsers.FirstOrDefault(i => i.UserName == user.UserName);

                    // the GroupEndUser seems to be no longer linked.
                    if (eu != null)
                    {
                        // This is the same detachment as EditOldParentGroup. The old entry loses
                        // memberships named after the user, and the stored copy of its group, if
                        // found, loses the user through the three-argument unjoin.
                        eu.MemberOf.RemoveAll(mo => mo.UserName == user.UserName);

                        var currentVersion = GroupService.GetGroup(eu.GroupId);
                        if (currentVersion != null)
                        {
                            UnjoinEndUserFromGroup(user, logger, currentVersion);
                        }
                    }


                    // The extra group is appended to the user's MemberOf whatever happened in the
                    // detachment above.
                    user.MemberOf.Add(p);

                    // With the category suppressed, the loop moves to the next group without the
                    // join message.
                    if (logger.SuppressDiagnosticsMessageCategory(PAImportExportTasksDiagnostic.GroupMembershipProcessing)) continue;
                    logger.LogDebug($"Group: {p.GroupName} : Joining user \"{user.UserName}\" parent group");
                }
            }
        }

        /// <summary>
        /// Log Diagnostic Message.
        /// </summary>
        /// <param name="logger">PAImportExportTasksDiagnostic</param>
        /// <returns></returns>
        private bool LogDiagnosticMessage(IPATaskLogger logger)
        {
            // True means messages may be written; this is the negation of the suppression check
            // used inline elsewhere in the class.
            return !logger.SuppressDiagnosticsMessageCategory(PAImportExportTasksDiagnostic.GroupMembershipProcessing);
        }


        /// <summary>
        /// This overload is distinguished from UnjoinEndUserFromGroup(User, IPATaskLogger, Group)
        /// only by parameter order. It works on the group's own primary and regular end-user lists
        /// and is the one DeletePreviousGroupMembership calls.
        /// </summary>
        private void UnjoinEndUserFromGroup(
            User endUser,
            Group group,
            IPATaskLogger logger)
        {
            // Check for endusers first
            if (LogDiagnosticMessage(logger))
            {
                // The unjoin message is written first, whether or not the user is found in either
                // list.
                logger.LogDebug($"Group: {group.GroupName} : Unjoining user \"{endUser.UserName}\" parent group");
            }
            // Find End Users in Primary Enduser membership
            if (group.PrimaryMemberEndUsers.Any(pmeu => pmeu.UserName == endUser.UserName))
            {
                // Presence is tested by UserName while removal uses UserId; every primary entry
                // with that UserId is removed.
                group.PrimaryMemberEndUsers.RemoveAll(i => i.UserId == endUser.UserId);

                UnjoinUser(endUser, group);
                // Only this primary branch saves the group through GroupService.Save; the regular
                // branch below changes the in-memory lists only.
                GroupService.Save(group);
            }

            // Find End Users in EndUser SyncEndUserMembers membership
            if (group.EndUsers.Any(pmeu => pmeu.UserName == endUser.UserName))
            {
                // Only the first EndUsers entry with the name is removed. UnjoinUser then drops
                // from the end user's MemberOf each entry named like the group's UserName.
                var ug = group.EndUsers.First(pmeu => pmeu.UserName == endUser.UserName);

                group.EndUsers.Remove(ug);

                UnjoinUser(endUser, group);
            }
        }

        #endregion

        #region public

        /// <summary>
        /// Domain Name
        /// </summary>
        public string DomainName { get; set; }
        /// <summary>
        /// Source filter type
        /// </summary>
        public PAImportExportADSourceFilterType SourceFilterType { get; set; }
        /// <summary>
        /// Organziation Units to use
        /// </summary>
        public List<string> ActiveDirectoryOrganizationalUnits { get; set; }
        /// <summary>
        /// Active Directory groups to use
        /// </summary>
        public List<string> ActiveDirectoryGroups { get; set; }
        /// <summary>
        /// Linked groups to use
        /// </summary>
        public List<string> DirectoryLinkedGroups { get; set; }
        /// <summary>
        /// True to exclude child OUs
        /// </summary>
        public bool ExcludeChildOU { get; set; }
        /// <summary>
        /// Name of the attriubte
        /// </summary>
        public string AttributeName { get; set; }
        /// <summary>
        /// Values for the attribute to search
        /// </summary>
        public List<string> AttributeValues { get; set; }

        /// <summary>
        /// ExecuteAsync
        /// </summary>
        /// <param name="concierge"></param>
        /// <returns></returns>
        public override async Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            // The UTC start time is captured as text before the worker starts and labels this
            // run's results collector. Its text format follows the current culture.
            var taskDateString = DateTime.UtcNow.ToString();
            var taskLogger = concierge.Diagnostic;
            var importLogger = concierge.ImportExportDiagnostic;

            // This is needed because a profile may be part of a new group
            // that is the result of the synchronisation to the AD.
            UserProfileService.ImportExportTasksDiagnosticsServices = concierge.Diagnostic;
            SecurityProfileService.ImportExportTasksDiagnosticsServices = concierge.Diagnostic;

            // The whole import runs on a thread-pool thread. Exceptions from the body are caught
            // there and turned into an Error message, and ConfigureAwait(false) lets the rest of
            // this method continue on any thread.
            var result = await Task.Run(() =>
            {
                // One result object collects messages for all users in the run. It is built from
                // the inherited _resultMessages.
                var taskResult = new PATaskResult(_resultMessages);

                try
                {
                    // The collector is created per run with a single request whose entity and
                    // state filters are both Any.
                    var taskResultsCollector = new PATaskResultsCollector(
                        this.Title,
                        taskDateString,
                        new PATaskResultsRequest[]
                        {
                            new PATaskResultsRequest
                            {
                                EntityFilter = PATaskResultsEntityFilter.Any,
                                ResultStateFilter = PATaskResultsStateFilter.Any
                            }
                        });

                    // A true result from ValidateOptions ends the run at once with whatever it
                    // added to taskResult, before any directory query.
                    if (ValidateOptions(taskResult, taskLogger))
                        return taskResult;

                    taskLogger.LogDebug($"Directory Import run by node {ServerReference} v{GetVersion()}");

                    LogConfigurationOptions(taskLogger);

                    // CSV output is switched off on the task logger from here on; nothing in this
                    // method switches it back.
                    taskLogger.OutputToCSV = false;

                    // Users are read before groups. A null result from an unmapped filter type
                    // becomes an empty list below.
                    var networkUsers = GetAllNetworkUsers(
                        SourceFilterType,
                       ActiveDirectoryOrganizationalUnits,
                        ActiveDirectoryGroups,
                        ExcludeChildOU,
                        AttributeName,
                        AttributeValues,
                        DomainName);

                    taskLogger.LogDebug($"Network Users {JsonConvert.SerializeObject(networkUsers)}");


                    // Both null and empty collapse to a new empty list, so no user is processed
                    // while the group work below still runs.
                    if (networkUsers == null || networkUsers.Count < 1)
                    {
                        networkUsers = new List<NetworkUser>();
                    }

                    // Group Work
                    var includeNewGroupFilteredType = NewGroupsSourceFilterType(
                        SourceFilterType,
                        ActiveDirectoryOrganizationalUnits);

                    var updatedGroupsToFilter = new List<Group>();

                    // Directory groups are read for the same filter settings. The result is never
                    // null, so its Count can be logged directly.
                    var currentGroups = GetActiveDirectoryGroups(
                        SourceFilterType,
                        ActiveDirectoryOrganizationalUnits,
                        ActiveDirectoryGroups,
                        ExcludeChildOU,
                        AttributeName,
                        AttributeValues,
                        DomainName);

                    taskLogger.LogDebug($"Directory Groups Imported:, {currentGroups.Count}");

                    // Sanitise receives the flag from NewGroupsSourceFilterType: true for OU and
                    // group-scoped filters, false for whole-domain ones.
                    var updatedGroups = _directoryService.Sanitise(
                        currentGroups,
                        includeNewGroupFilteredType);
                    taskLogger.LogDebug($"Updated Groups List:, {updatedGroups.Count}");

                    // SaveGroups replaces updatedGroups with its own result. This list, not
                    // currentGroups, later feeds the per-user primary group import.
                    updatedGroups = SaveGroups(
                        taskLogger, 
                        importLogger, 
                        updatedGroups);

                    taskLogger.LogDebug($"Filtered To:, {updatedGroups.Count}");

                    updatedGroupsToFilter.AddRange(updatedGroups);

                    if (taskLogger.Settings.CheckOverrideSetting(PAImportExportTasksDiagnostic.GroupMembershipProcessing))
                        taskLogger.LogDebug($"Filtered To:, {updatedGroups.Count - updatedGroupsToFilter.Count}");
                    // End Group Work 

                    foreach (var networkUser in networkUsers)
                    {
                        // Messages start from these activities.
                        taskLogger.LogDebug("################################## new user");
                        taskLogger.LogDebug($"Network UserName: {networkUser.UserName}");

                        // Each user is normalised before any exclusion handling reads it.
                        CheckNullDomainOfWhitespace(networkUser);

                        taskLogger.LogDebug($"ImportNetworkUser options {SourceFilterType}");

                        // When CleanExcludedGroups returns true, the user's parent groups are
                        // cleaned before CleanNetworkUser runs, so the cleaning below sees the
                        // reduced list.
                        if (CleanExcludedGroups(networkUser))
                        {
                            taskLogger.LogDebug($"ImportNetworkUser excl users {JsonConvert.SerializeObject(networkUser.ExclUsers)}");
                            taskLogger.LogDebug($"ImportNetworkUser excluded users");

                            CleanParentGroups(networkUser);
                            taskLogger.LogDebug($"Cleaned parentgroups {JsonConvert.SerializeObject(networkUser.ParentGroups)}");
                        }

                        // Check network users, clean when needed.
                        var cleanedNetworkUser = CleanNetworkUser(networkUser, taskLogger);

                        // Later steps read cleanedNetworkUser, except ReplaceGroups, which also
                        // gets the original, and SyncParentGroups, which gets only the original
                        // networkUser.
                        taskLogger.LogDebug($"{cleanedNetworkUser.UserName}");
                        taskLogger.LogDebug($"cleanedNetworkUser {JsonConvert.SerializeObject(cleanedNetworkUser)}");

                        // Check if specified groupName(s) exist in network Users' parent groups
                        if (GroupNameExistInParentGroups(cleanedNetworkUser, taskLogger) && (cleanedNetworkUser.ParentGroups.Count > 0))
                        {
                            // A profile is saved once per parent group. A user in groups A and B
                            // has SaveUserProfile called twice, and each group's UserProfiles list
                            // is replaced by the profiles returned for that group.
                            cleanedNetworkUser.ParentGroups
                              .ForEach(po =>
                              {
                                  taskLogger.LogDebug(po.GroupName);

                                  var userResult = SaveUserProfile(
                                      cleanedNetworkUser,
                                      taskLogger,
                                      po);

                                  po.UserProfiles = userResult.profiles;

                                  // Each save adds one message to the run result and pushes the
                                  // same state, entity name and text to the collector.
                                  taskResult.AddMessage(userResult.result.Message, userResult.result.State);

                                  taskResultsCollector.PushResult(new PATaskResultsMessage
                                  {
                                      State = userResult.result.State,
                                      EntityName = userResult.result.DataEntityName,
                                      Message = userResult.result.Message
                                  });

                              });
                        }

                        // This parents are a JSON dump from the network user whilst below, 
                        // the groups gathered from the source is used to match any 
                        // records witht hose parent grouip definitions
                        var newGroups = cleanedNetworkUser.ParentGroups
                            .Select(po => ActiveDirectoryImportUtil.ImportGroup(po,
                                SourceFilterType,
                                DomainName,
                                AttributeName,
                                AttributeValues,
                                UserImportExportService,
                                GroupService,
                                RequestedSourceFilterType,
                                concierge,
                                taskResult,
                                DummyResult,
                                BypassWriteLogic,
                                GroupMemberSearchOption))
                            .Where(g => g != null)
                            .ToList();

                        // currentGroups holds the directory groups as read, before Sanitise and
                        // saving. ReplaceGroups receives it together with the groups just imported
                        // for this user.
                        ReplaceGroups(
                            networkUser,
                            SourceFilterType,
                            taskLogger,
                            currentGroups,
                            taskResult,
                            cleanedNetworkUser,
                            newGroups);

                        taskLogger.LogDebug($"cleanedNetworkUser.ParentGroups {JsonConvert.SerializeObject(cleanedNetworkUser.ParentGroups)}");

                        // A decomposition helper is built per user from the three user-related
                        // services; its search yields the native user, security profile and user
                        // profile.
                        var userDecompositionClass = new ImporterDecomposition(
                            UserService,
                            UserProfileService,
                            SecurityProfileService);

                        // Properties are taken as a dictionary honouring BypassWriteLogic, then
                        // searched according to RequestedSourceFilterType. Any of the three
                        // results may be null, and the sync methods check each before use.
                        var cleanedNetworkUserProprerties = cleanedNetworkUser
                            .PropertiesToDictionary(BypassWriteLogic);

                        var userSearchResult = userDecompositionClass
                            .UserSearchSpec(
                                RequestedSourceFilterType,
                                cleanedNetworkUserProprerties,
                                taskLogger);

                        var nativeUser = userSearchResult.User;
                        var nativeSecurityProfile = userSearchResult.SecProfile;
                        var nativeUserProfile = userSearchResult.UserProfile;

                        // Parent-group membership is synchronised first; primary-group handling
                        // follows with its own import of the saved groups.
                        SyncParentGroups(
                            networkUser,
                            nativeUser,
                            nativeUserProfile,
                            nativeSecurityProfile,
                            concierge);

                        // The saved directory groups are imported again, this time as
                        // AllUsersAndGroups regardless of SourceFilterType. The result is the
                        // candidate list in which SyncPrimaryGroup looks for the user's
                        // PrimaryGroupId.
                        newGroups = updatedGroups
                            .Select(po => ActiveDirectoryImportUtil.ImportGroup(
                                po,
                                PAImportExportADSourceFilterType.AllUsersAndGroups,
                                DomainName,
                                AttributeName,
                                AttributeValues,
                                UserImportExportService,
                                GroupService,
                                RequestedSourceFilterType,
                                concierge,
                                taskResult,
                                DummyResult,
                                BypassWriteLogic,
                                GroupMemberSearchOption))
                            .Where(g => g != null)
                            .ToList();

                        SyncPrimaryGroup(
                            newGroups,
                            nativeUser,
                            nativeUserProfile,
                            nativeSecurityProfile,
                            concierge);
                    }
                }
				catch (Exception exc)
                {
                    // An exception stops the remaining users. Its message goes to ILog, the task
                    // logger and the run result as an Error, and the partly filled result is
                    // returned.
                    ILog().Error(exc.Message);
                    taskLogger.LogError(exc.Message);
                    taskResult.AddMessage(exc.Message, PATaskResultState.Error);
                }
                return taskResult;
            }).ConfigureAwait(false);

            // The awaited value is the taskResult returned from inside the worker, either complete
            // or cut short by validation or an exception.
            return result;
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public void Cleanup()
        {
            // Only a UserService that implements IDisposable is disposed; the other services are
            // left as they are.
            IDisposable disposableUserService = UserService as IDisposable;

            // Progress is reported as 100, labelled with the title and import type joined by "|",
            // before the disposal below.
            OnNotifyProgress(
                    100,
                    new PATaskState(100),
                    $"{this.Title}|{this.ImportExportType}",
                    "cleanup");

            disposableUserService?.Dispose();
            // A full garbage collection is forced after disposal.
            GC.Collect();
        }

        /// <summary>
        /// Validate
        /// </summary>
        /// <returns></returns>
        public override ValidateResult Validate()
        {
            // Suppress any messages
            var diagnosticsSuppression = Diagnostic.SuppressedMessageCategories;

            // Suppress all message categories defined here.
            var suppressedGroupProcessingMessages = (PAImportExportTasksDiagnostic.FullDataOutput |
                    PAImportExportTasksDiagnostic.GroupMembershipProcessing |
                    PAImportExportTasksDiagnostic.MemberGroupProcessing |
                    PAImportExportTasksDiagnostic.UserImportedProcessing |
                    PAImportExportTasksDiagnostic.UserImportProcessing).ToString();
            // The previous suppression setting is saved and replaced by a fixed set of categories
            // during the checks, then restored before returning. No branch returns early, so the
            // restore runs unless an exception occurs.
            Diagnostic.SuppressedMessageCategories = suppressedGroupProcessingMessages;

            var messages = new List<ValidationResult>();

            // All three OU filter types need at least one OU; a null list and an empty list are
            // treated alike.
            if (SourceFilterType == PAImportExportADSourceFilterType.OUUsers
                || SourceFilterType == PAImportExportADSourceFilterType.OUWithAttribute
                || SourceFilterType == PAImportExportADSourceFilterType.OUWithAttributeValues)
            {
                if (ActiveDirectoryOrganizationalUnits == null
                    || ActiveDirectoryOrganizationalUnits.Count == 0)
                {
                    messages.Add(new ValidationResult {
                    message = "Must supply one or more Organziational Units",
                    type = ValidationErrorType.Required });
                }
            }

            // GroupsUsers needs at least one group here, although GetActiveDirectoryGroups falls
            // back to all domain groups for a null list.
            if (SourceFilterType == PAImportExportADSourceFilterType.GroupsUsers)
            {
                if (ActiveDirectoryGroups == null
                    || ActiveDirectoryGroups.Count == 0)
                {
                    messages.Add(new ValidationResult {
                    message = "Must supply one or more Active Directory Groups",
                    type = ValidationErrorType.Required});
                }
            }

            // Reenable diagnostics.
            Diagnostic.SuppressedMessageCategories = diagnosticsSuppression;

            // The options are valid only when no message was collected. At most one message can
            // arise, since the filter type selects a single branch.
            return new ValidateResult { result = !messages.Any(), messages = messages };
        }


        #endregion

        #region creation
        /// <summary>
        /// Constructor
        /// </summary>
        public ActiveDirectoryUserImporter() : base()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="userService">UserService</param>
        /// <param name="userProfileService">UserProfileService</param>
        /// <param name="securityProfileService">SecurityProfileService</param>
        /// <param name="userImportExportService">UserImportExportService</param>
        /// <param name="groupService">GroupService</param>
        /// <param name="directoryService">DirectoryServices IDirectoryService</param>
        public ActiveDirectoryUserImporter(
            IUserService userService,
            IUserProfileService userProfileService,
            ISecurityProfileService securityProfileService,
            IUserImportExportService userImportExportService,
            IGroupService groupService,
            DirectoryServices.IDirectoryService directoryService)
        {
            // All five services are stored as given with no null checks, so a null service fails
            // at its first use.
            UserService = userService;
            UserProfileService = userProfileService;
            SecurityProfileService = securityProfileService;
            UserImportExportService = userImportExportService;
            GroupService = groupService;
            _directoryService = directoryService;
        }
        #endregion

        #region Conditional Methods

        /// <summary>
        /// PerformImport
        /// </summary>
        /// <param name="concierge"></param>
        /// <returns></returns>
        public PATaskResult PerformImport(IPATaskConcierge concierge)
        {
            // This runs the import on the calling thread, in the same order as ExecuteAsync. The
            // collector is built from a UTC timestamp taken at entry.
            var TaskDateString = DateTime.UtcNow.ToString();
            var taskResultsCollector = new PATaskResultsCollector(
                this.Title,
                TaskDateString,
                new PATaskResultsRequest[]
                {
                        new PATaskResultsRequest
                        {
                            EntityFilter = PATaskResultsEntityFilter.Any,
                            ResultStateFilter = PATaskResultsStateFilter.Any
                        }
                });

            var TaskLogger = concierge.Diagnostic;
            var importLogger = concierge.ImportExportDiagnostic;

            // The profile services receive the task diagnostics before any profile is saved or
            // unjoined in the loop below.
            UserProfileService.ImportExportTasksDiagnosticsServices = concierge.Diagnostic;
            SecurityProfileService.ImportExportTasksDiagnosticsServices = concierge.Diagnostic;

            var task_result = new PATaskResult(_resultMessages);

            try
            {
                // A true result from ValidateOptions returns the result at once, without reading
                // the directory.
                if (ValidateOptions(task_result, TaskLogger)) return task_result;

                TaskLogger.LogDebug($"Directory Import run by node {ServerReference} v{GetVersion()}");

                LogConfigurationOptions(TaskLogger);

                TaskLogger.OutputToCSV = false;

                var networkUsers = GetAllNetworkUsers(
                    SourceFilterType,
                    ActiveDirectoryOrganizationalUnits,
                    ActiveDirectoryGroups,
                    ExcludeChildOU,
                    AttributeName,
                    AttributeValues,
                    DomainName);

                // A null or empty user list becomes an empty list, so the group work still runs
                // while the user loop is skipped.
                if (networkUsers == null || networkUsers.Count < 1)
                {
                    networkUsers = new List<NetworkUser>();
                }

                #region Group Work
                var includeNewGroupFilteredType = NewGroupsSourceFilterType(
                    SourceFilterType,
                    ActiveDirectoryOrganizationalUnits);

                var updatedGroupsToFilter = new List<Group>();

                // Groups are read with the same filter settings as the users;
                // GetActiveDirectoryGroups never returns null.
                var currentGroups = GetActiveDirectoryGroups(
                    SourceFilterType,
                     ActiveDirectoryOrganizationalUnits,
                     ActiveDirectoryGroups,
                     ExcludeChildOU,
                     AttributeName,
                     AttributeValues,
                     DomainName);

                TaskLogger.LogDebug($"Directory Groups Imported:, {currentGroups.Count}");

                var updatedGroups = _directoryService
                    .Sanitise(
                        currentGroups,
                        includeNewGroupFilteredType);
                TaskLogger.LogDebug($"Updated Groups List:, {updatedGroups.Count}");

                // The saved groups replace the sanitised list and later serve as the primary-group
                // candidates for each user.
                updatedGroups = SaveGroups(
                    TaskLogger,
                    importLogger,
                    updatedGroups);

                TaskLogger.LogDebug($"Filtered To:, {updatedGroups.Count}");

                updatedGroupsToFilter.AddRange(updatedGroups);

                if (TaskLogger.Settings.CheckOverrideSetting(PAImportExportTasksDiagnostic.GroupMembershipProcessing))
                {
                    TaskLogger.LogDebug($"Filtered To:, {updatedGroups.Count - updatedGroupsToFilter.Count}");
                }
                #endregion

                // The per-user sequence matches ExecuteAsync: normalise, handle exclusions, clean,
                // save profiles per parent group, import and replace groups, find the native user,
                // then sync parent and primary groups.
                foreach (var networkUser in networkUsers)
                {
                    #region Logging information
                    TaskLogger.LogDebug($"################################## new user"); 
                    TaskLogger.LogDebug($"Network UserName: {networkUser.UserName}");
                    #endregion

                    CheckNullDomainOfWhitespace(networkUser);

                    TaskLogger.LogDebug($"ImportNetworkUser options {SourceFilterType}");

                    if (CleanExcludedGroups(networkUser))
                    {
                        TaskLogger.LogDebug($"ImportNetworkUser excl users {JsonConvert.SerializeObject(networkUser.ExclUsers)}");
                        TaskLogger.LogDebug($"ImportNetworkUser excluded users");

                        CleanParentGroups(networkUser);
                        TaskLogger.LogDebug($"Cleaned parentgroups {JsonConvert.SerializeObject(networkUser.ParentGroups)}");
                    }

                    #region Check network Users

                    // Check network users, clean when needed.
                    var cleanedNetworkUser = CleanNetworkUser(networkUser, TaskLogger);

                    #endregion

                    #region Logging information
                    TaskLogger.LogDebug($"{cleanedNetworkUser.UserName}");
                    // This line serialises the original user's parent groups, where ExecuteAsync
                    // serialises the whole cleaned user.
                    TaskLogger.LogDebug($"cleanedNetworkUser {JsonConvert.SerializeObject(networkUser.ParentGroups)}");
                    #endregion

                    #region UserProfiles
                    // Check if specified groupName(s) exist in network Users' parent groups
                    if (GroupNameExistInParentGroups(cleanedNetworkUser, TaskLogger) && (cleanedNetworkUser.ParentGroups.Count > 0))
                    {
                        cleanedNetworkUser.ParentGroups
                          .ForEach(po =>
                          {
                              TaskLogger.LogDebug(po.GroupName);

                              // One save per parent group; each group's UserProfiles list is
                              // replaced by the profiles returned, and the outcome is recorded
                              // twice, in the result and the collector.
                              var userResult = SaveUserProfile(
                                  cleanedNetworkUser,
                                  TaskLogger,
                                  po);

                              po.UserProfiles = userResult.profiles;

                              task_result.AddMessage(userResult.result.Message, userResult.result.State);

                              taskResultsCollector.PushResult(new PATaskResultsMessage
                              {
                                  State = userResult.result.State,
                                  EntityName = userResult.result.DataEntityName,
                                  Message = userResult.result.Message
                              });

                          });
                    }

                    #endregion

                    // This parents are a JSON dump from the network user whilst below, 
                    // the groups gathered from the source is used to match any 
                    // records witht hose parent grouip definitions
                    var newGroups = cleanedNetworkUser.ParentGroups
                        .Select(po => ActiveDirectoryImportUtil.ImportGroup(po,
                            SourceFilterType,
                            DomainName,
                            AttributeName,
                            AttributeValues,
                            UserImportExportService,
                            GroupService,
                            RequestedSourceFilterType,
                            concierge,
                            task_result,
                            DummyResult,
                            BypassWriteLogic,
                            GroupMemberSearchOption))
                        .Where(g => g != null)
                        .ToList();

                    #region Replace / upgrade group
                    // ReplaceGroups receives both the original and the cleaned user, along with
                    // the unsanitised directory groups and this user's imported groups.
                    ReplaceGroups(
                        networkUser,
                        SourceFilterType,
                        TaskLogger,
                        currentGroups,
                        task_result,
                        cleanedNetworkUser,
                        newGroups);
                    #endregion

                    TaskLogger.LogDebug($"cleanedNetworkUser.ParentGroups {JsonConvert.SerializeObject(networkUser.ParentGroups)}");

                    var userDecompositionClass = new ImporterDecomposition(
                        UserService,
                        UserProfileService,
                        SecurityProfileService);

                    var cleanedNetworkUserProprerties = cleanedNetworkUser
                        .PropertiesToDictionary(BypassWriteLogic);

                    var userSearchResult = userDecompositionClass
                        .UserSearchSpec(
                            RequestedSourceFilterType,
                            cleanedNetworkUserProprerties,
                            TaskLogger);

                    var nativeUser = userSearchResult.User;
                    var nativeSecurityProfile = userSearchResult.SecProfile;
                    var nativeUserProfile = userSearchResult.UserProfile;

                    // Only the original networkUser is passed, and a non-empty
                    // DirectoryLinkedGroups makes this call return without importing.
                    SyncParentGroups(
                        networkUser,
                        nativeUser,
                        nativeUserProfile,
                        nativeSecurityProfile,
                        concierge);

                    // The saved groups are re-imported as AllUsersAndGroups to give
                    // SyncPrimaryGroup its candidates.
                    newGroups = updatedGroups
                        .Select(po => ActiveDirectoryImportUtil.ImportGroup(po,
                            PAImportExportADSourceFilterType.AllUsersAndGroups,
                            DomainName,
                            AttributeName,
                            AttributeValues,
                            UserImportExportService,
                            GroupService,
                            RequestedSourceFilterType,
                            concierge,
                            task_result,
                            DummyResult,
                            BypassWriteLogic,
                            GroupMemberSearchOption))
                        .Where(g => g != null)
                        .ToList();

                    SyncPrimaryGroup(
                        newGroups,
                        nativeUser,
                        nativeUserProfile,
                        nativeSecurityProfile,
                        concierge);

                }

                // Normal completion returns from inside try; the return after the catch is reached
                // only after an exception was recorded.
                return task_result;
            }
            catch (Exception exc)
            {
                // The exception message, without its stack trace, is written to ILog and the task
                // logger and added to the result as an Error.
                ILog().Error(exc.Message);
                TaskLogger.LogError(exc.Message);

                task_result.AddMessage(exc.Message, PATaskResultState.Error);
            }

            return task_result;
        }

        #endregion

    }
}
