/*
 * Imports directory users into the program's users and group memberships. ExecuteAsync runs
 * PerformImport on a long-running task. PerformImport gets the filtered directory users through
 * GetUsersWithFilters and creates or updates each stored user with AddOrEdit. It then adds that
 * user to the program groups whose names match directory groups containing the user. The counters
 * _created, _changed and _errors are reset when an import starts, raised by CreateUser and
 * EditUser, and read for the summary message. The filter settings come from public properties,
 * which Validate checks before a run.
 */
namespace BrareTra.RALNOTEC.UserImportExport
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using BrareTra.RALNOTEC.ActiveDirectory;
    using BrareTra.RALNOTEC.DataLayer;
    using BrareTra.RALNOTEC.DataLayerImpl;
    using BrareTra.RALNOTEC.DirectoryServices;
    using BrareTra.RALNOTEC.Globalization;
    using BrareTra.RALNOTEC.ImportExport;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Tasks;
    using BrareTra.RALNOTEC.Utilities;

    /// <summary>
    /// UserProfileId and SecurityProfileId, read in PerformImport, are inherited along with the
    /// user, profile and group services.
    /// </summary>
    public class ActiveDirectoryUserImporter : UserImporter, ICustomSourceImporter
    {
        /// <summary>
        /// Serves every directory query: the user list, OU and group membership tests, attribute
        /// lookups and the domain group structure.
        /// </summary>
        private readonly IDirectoryService _directoryService;

        /// <summary>
        /// Builds concrete services, each with its own unit-of-work and repository factories, and
        /// passes null as the import/export service.
        /// </summary>
        public ActiveDirectoryUserImporter()
            : this(new UserService(), new UserProfileService(), new SecurityProfileService(new UnitOfWorkFactory(), new RepositoryFactory()), null, new GroupService(new UnitOfWorkFactory(), new RepositoryFactory()), new DirectoryService())
        {
        }

        public ActiveDirectoryUserImporter(
            IUserService userService,
            IUserProfileService userProfileService,
            ISecurityProfileService securityProfileService,
            IUserImportExportService userImportExportService,
            IGroupService groupService,
            IDirectoryService directoryService)
            : base(userService, userProfileService, securityProfileService, userImportExportService, groupService)
        {
            _directoryService = directoryService;
        }

        /// <summary>
        /// Required by Validate; it names the domain queried for users, attribute values and the
        /// group structure.
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// Chooses which list or attribute in GetUsersWithFilters decides whether a directory user
        /// is imported.
        /// </summary>
        public PAImportExportADSourceFilterType SourceFilterType { get; set; }

        public List<string> ActiveDirectoryOrganizationalUnits { get; set; }

        public List<string> ActiveDirectoryGroups { get; set; }

        public List<string> DirectoryLinkedGroups { get; set; }

        /// <summary>
        /// Passed on to the OU membership test together with the OU list.
        /// </summary>
        public bool ExcludeChildOU { get; set; }

        public string AttributeName { get; set; }

        /// <summary>
        /// Compared with the value of AttributeName; a null list matches no user.
        /// </summary>
        public List<string> AttributeValues { get; set; }

        public override async Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            // The import runs synchronously inside the started task, so the counters are final
            // when the message is formatted.
            return await Task.Factory.StartNew(() =>
            {
                // The task's result is PerformImport's state, with the counts of the run.
                PATaskResult result = this.PerformImport(concierge);
                // The counters are instance fields that PerformImport reset, so they cover only
                // this run.
                result.Message = string.Format(Texts.ImportSummaryF, 0, _created, _changed, _errors);

                return result;

            }, TaskCreationOptions.LongRunning)
            .ConfigureAwait(false);
        }

        public void Cleanup()
        {
        }

        public override ValidateResult Validate()
        {
            ValidateResult validateResult = null;
            // A missing domain name stops validation here, and the filter lists are not checked.
            validateResult = Check.IfVarIsInvalid(string.Format(LocalizedStrings.Resolve("ErrorMessages", "PARAM_REQUIRED"), "Domain Name"), this.DomainName,
            ValidationErrorType.IsNull);

            if (!validateResult.HasError)
            {
                // Only three filter types are checked. OrgUnitAndSecurityGroups and
                // DirectoryAttribute pass with any lists, and an empty list passes as well.
                switch (this.SourceFilterType)
                {
                    case PAImportExportADSourceFilterType.OrganizationalUnitOnly:
                        if (this.ActiveDirectoryOrganizationalUnits == null)
                        {
                            return new ValidateResult("Active Directory Organizational Units", this.ActiveDirectoryOrganizationalUnits as object, ValidationErrorType.IsNull);
                        }
                        else
                        {
                            // Returns at the first blank or whitespace entry and reports that
                            // entry, so later entries are not examined.
                            for (int i = 0; i < this.ActiveDirectoryOrganizationalUnits.Count; i++)
                            {
                                var adItem = this.ActiveDirectoryOrganizationalUnits[i];
                                if (string.IsNullOrWhiteSpace(adItem))
                                {
                                    return new ValidateResult("Active Directory Organizational Units", this.ActiveDirectoryOrganizationalUnits[i], ValidationErrorType.IsNull);
                                }
                            }
                        }

                        break;
                    case PAImportExportADSourceFilterType.SecurityGroupsOnly:
                        if (this.ActiveDirectoryGroups == null)
                        {
                            return new ValidateResult("Active Directory Groups", this.ActiveDirectoryGroups as object, ValidationErrorType.IsNull);
                        }
                        else
                        {
                            for (int i = 0; i < this.ActiveDirectoryGroups.Count; i++)
                            {
                                var adItem = this.ActiveDirectoryGroups[i];
                                if (string.IsNullOrWhiteSpace(adItem))
                                {
                                    return new ValidateResult("Active Directory Groups", this.ActiveDirectoryGroups[i], ValidationErrorType.IsNull);
                                }
                            }
                        }

                        break;
                    case PAImportExportADSourceFilterType.DirectoryGroup:
                        if (this.DirectoryLinkedGroups == null)
                        {
                            return new ValidateResult("Directory Linked Groups", this.DirectoryLinkedGroups as object, ValidationErrorType.IsNull);
                        }
                        else
                        {
                            for (int i = 0; i < this.DirectoryLinkedGroups.Count; i++)
                            {
                                var dItem = this.DirectoryLinkedGroups[i];
                                if (string.IsNullOrWhiteSpace(dItem))
                                {
                                    return new ValidateResult("Directory Linked Groups", this.DirectoryLinkedGroups[i], ValidationErrorType.IsNull);
                                }
                            }
                        }

                        break;
                }
            }

            // Without errors the result says the settings passed.
            return validateResult;
        }

        public PATaskResult PerformImport(IPATaskConcierge concierge)
        {
            // The reset comes before any directory query, so a cancelled or failed run still shows
            // counts for its own users only.
            _created = _changed = _errors = 0;
            // Both lists are built before the loop; groupList holds the program's user groups and
            // is reused for every user.
            var userList = this.GetAllUsers();
            var groupList = this.GetAllGroups();

            foreach (var nu in userList)
            {
                var userGroups = this.GetUserGroups(nu, groupList);
                // The stored user is looked up by network name; null here makes AddOrEdit create
                // the user.
                var user = this._userService.GetByNetworkName(nu.NetworkName, true);
                // A UserProfileId of 0 means no user profile is applied.
                var userProfile = this.UserProfileId != 0 ? this._userProfileService.GetById(this.UserProfileId) : null;
                // If no security profile has SecurityProfileId, the service's default profile is
                // used.
                var securityProfile = this._securityProfileService.GetById(this.SecurityProfileId) ?? this._securityProfileService.GetDefault();
                this.AddOrEdit(nu, user, userProfile, securityProfile, concierge);
                // Group assignment always follows AddOrEdit, on the user as it was stored.
                user = this._userService.GetByNetworkName(nu.NetworkName);
                this.SetGroupsToUser(userGroups, user, userProfile, securityProfile, concierge, groupList);
                // Cancellation is checked only after a user is fully processed, so users handled
                // earlier keep their changes.
                if (concierge.ShouldCancel)
                {
                    return new PATaskResult(PATaskResultState.Cancelled);
                }
            }

            // Reached when the loop ends; with an empty user list this is the only cancellation
            // check.
            if (concierge.ShouldCancel)
            {
                return new PATaskResult(PATaskResultState.Cancelled);
            }

            return new PATaskResult(PATaskResultState.Success);
        }

        /// <summary>
        /// Counters for created users, updated users and failed saves.
        /// </summary>
        private int _created, _changed, _errors;

        /// <summary>
        /// A new directory user is created with the importer's profiles; a known one takes the
        /// directory's name and address and the profiles (an administrator is left as it is).
        /// </summary>
        private void AddOrEdit(NetworkUser nu, User user, UserProfile userProfile, SecurityProfile securityProfile, IPATaskConcierge concierge)
        {
            if (user == null)
            {
                // The display name falls back to the SAM name when the directory gives none. The
                // result of CreateUser is not used here, because PerformImport reloads the user by
                // network name.
                this.CreateUser(new User(nu) { UserName = nu.NetworkName, NetworkName = nu.NetworkName, NetworkType = nu.NetworkType, Domain = nu.Domain, UniqueKey = nu.UniqueKey, SamCompatibleName = nu.SamCompatibleName, IsActive = true, DisplayName = nu.DisplayName ?? nu.SamCompatibleName, PrimaryEmailAddress = nu.PrimaryEmailAddress }, userProfile, securityProfile, concierge.Logger);
                return;
            }
            // For example, a directory DisplayName of null and a SamCompatibleName of "jdoe" give
            // "jdoe". If both are null, the stored name stays.
            user.DisplayName = nu.DisplayName ?? nu.SamCompatibleName ?? user.DisplayName;
            // A null directory address never clears the stored one.
            user.PrimaryEmailAddress = nu.PrimaryEmailAddress ?? user.PrimaryEmailAddress;
            this.EditUser(user, userProfile, securityProfile, concierge.Logger);
        }

        private void SetGroupsToUser(List<Group> groups, NetworkUser nu, User user, UserProfile userProfile, SecurityProfile securityProfile, IPATaskConcierge concierge)
        {
        }

        private bool MatchConditionToUserAttributes(Group g, User usr)
        {
            return true;
        }

        private List<Group> GetUserGroups(User user)
        {
            return null;
        }

        /// <summary>
        /// The domain's users that pass the filter: in one of the organizational units (DNs), a
        /// member of one of the groups (guids), or holding one of the attribute's values.
        /// </summary>
        private List<NetworkUser> GetUsersWithFilters(PAImportExportADSourceFilterType filterType, List<string> activeDirectoryOrganizationalUnits, List<string> activeDirectoryGroups, bool excludeChildOU, string attributeName, List<string> attributeValues, string domainName)
        {
            // Each OU becomes a dictionary key with a null value. Duplicate OU entries make
            // ToDictionary throw before any user is read.
            var ous = (activeDirectoryOrganizationalUnits ?? new List<string>()).ToDictionary(ou => ou, ou => (string)null);
            var users = new List<NetworkUser>();
            foreach (var principal in _directoryService.GetAllUsers(domainName, false))
            {
                // OU membership is evaluated for every principal, whatever the filter type; only
                // the OU cases use it.
                bool inOU = _directoryService.IsUserMemberOfOrganizationalUnit(principal, ous, excludeChildOU);
                bool keep;
                switch (filterType)
                {
                    case PAImportExportADSourceFilterType.OrganizationalUnitOnly: keep = inOU; break;
                    case PAImportExportADSourceFilterType.SecurityGroupsOnly: keep = _directoryService.IsUserMemberOfGroup(principal, activeDirectoryGroups); break;
                    case PAImportExportADSourceFilterType.OrgUnitAndSecurityGroups: keep = inOU && _directoryService.IsUserMemberOfGroup(principal, activeDirectoryGroups); break;
                    // This case reads the DirectoryLinkedGroups property, not a parameter.
                    case PAImportExportADSourceFilterType.DirectoryGroup: keep = _directoryService.IsUserMemberOfGroup(principal, DirectoryLinkedGroups); break;
                    // The principal's Guid is used to fetch the named attribute's value, which
                    // must equal one of the listed values exactly as List.Contains compares
                    // strings.
                    case PAImportExportADSourceFilterType.DirectoryAttribute: keep = (attributeValues ?? new List<string>()).Contains(_directoryService.GetPropertyValueForGuid(principal.Guid.ToString(), attributeName, domainName)); break;
                    // Any other filter type keeps every user of the domain.
                    default: keep = true; break;
                }
                // Principals without a SAM account name are dropped even when they pass the
                // filter.
                if (keep && !string.IsNullOrEmpty(principal.SamAccountName))
                    users.Add(new NetworkUser(principal, PANetworkType.ActiveDirectory));
            }
            return users;
        }

        private List<NetworkUser> GetAllUsers()
        {
            return GetUsersWithFilters(SourceFilterType, ActiveDirectoryOrganizationalUnits, ActiveDirectoryGroups, ExcludeChildOU, AttributeName, AttributeValues, DomainName);
        }

        /// <summary>
        /// The program's user groups.
        /// </summary>
        private List<Group> GetAllGroups()
        {
            return _groupService.List(PAGroupMembershipType.User);
        }

        /// <summary>
        /// The program's groups named as a directory group the user is a member of.
        /// </summary>
        private List<Group> GetUserGroups(NetworkUser nu, List<Group> groupList)
        {
            // The domain's group structure is fetched again for each user this method is called
            // for.
            var structure = _directoryService.GetDomainGroupStructure(DomainName);
            // Group names and member names are compared with ==, which is ordinal and
            // case-sensitive. A program group "Sales" matches a directory group "Sales" whose
            // members include a Name equal to the user's SamCompatibleName. A directory group
            // "sales" does not match.
            return groupList.Where(g => structure.Any(s => s.Key.Name == g.Name && s.Value.Any(m => m.Name == nu.SamCompatibleName))).ToList();
        }

        private void SetGroupsToUser(
           List<Group> groups,
           User user,
           UserProfile userProfile,
           SecurityProfile securityProfile,
            IPATaskConcierge concierge,
            List<Group> groupList = null
            )
        {
            // A user that could not be stored gets no groups; memberships it holds already stay.
            if (user == null) return;
            // Membership is checked group by group before adding, so running the import again adds
            // no duplicate memberships.
            foreach (var group in groups.Where(g => !_userService.IsMemberOfGroup(user.UserId, g.GroupId)))
                AddUserToGroupMembership(user, group, concierge.Logger);
        }

        private bool ValidateParams(IPATaskLogger logger)
        {
            return true;
        }

        private void EditUser(User existUser, UserProfile userProfile, SecurityProfile securityProfile, IPATaskLogger logger)
        {
            // IsAllowableAndNotAdminUser comes from the base class. A user it rejects is logged
            // and counted neither as changed nor as an error.
            if (!IsAllowableAndNotAdminUser(existUser))
            {
                logger.Event("Administrator {0} left as it is", existUser.NetworkName);
                return;
            }
            // Profiles are applied to the existing entity before saving, so an update replaces its
            // profiles with the importer's.
            SetProfileValues(existUser, userProfile, securityProfile);
            // The same BulkInsertUser call saves both updates and new users; only the success flag
            // decides which counter moves.
            var result = _userService.BulkInsertUser(existUser);
            if (result.Success) _changed++; else { _errors++; logger.Error("User {0} not updated: {1}", existUser.NetworkName, result); }
        }

        private User CreateUser(User user, UserProfile userProfile, SecurityProfile securityProfile, IPATaskLogger logger)
        {
            SetProfileValues(user, userProfile, securityProfile);
            // The PIN check runs after the profiles are set and before the insert, so the user is
            // saved with whatever PIN is left.
            CheckAndClearDuplicatePIN(user, logger);
            var result = _userService.BulkInsertUser(user);
            if (!result.Success)
            {
                _errors++;
                logger.Error("User {0} not created: {1}", user.NetworkName, result);
                // A failed insert returns null, is counted as an error and is logged with the
                // service's result.
                return null;
            }
            _created++;
            logger.Event("User {0} created", user.NetworkName);
            return user;
        }

        private void CreateUserAuth(User user, IPATaskLogger logger)
        {
        }

        private void CreateUserProfile(User user, IPATaskLogger logger)
        {
        }

        private string CreateSecurityProfile(NetworkUser nu, string id, IPATaskLogger logger)
        {
            return null;
        }

        private void DeactiveUser(User user, IPATaskLogger logger)
        {
        }

        private void ReactivateUser(User user, IPATaskLogger logger)
        {
        }

        private void DeleteUser(User user, IPATaskLogger logger)
        {
        }

        private void HandleOneLinkedGroupFromAD(User user, List<DirectoryObject> linkedGroupDirectoryObjList, List<Group> userGroups, IPATaskLogger logger, string adDomainName)
        {
        }

        private void LinkUserToGroup(Group group, IPATaskLogger logger, User user = null)
        {
        }

        private Group MapDirectoryObjectToGroup(string id, PAImportExportADSourceFilterType sourceFilterType, string domainName, string description, string risAdName = "", int createdBy = 0)
        {
            return null;
        }

        private bool DoesGroupAlreadyExists(Group group, IPATaskLogger logger)
        {
            return true;
        }

        private bool AllowedToCreateGroup(Group group)
        {
            return true;
        }
    }
}
