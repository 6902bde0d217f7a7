namespace BrareTra.RALNOTEC.UserImportExport
{
    using System.Collections.Generic;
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

    public class ActiveDirectoryUserImporter : UserImporter, ICustomSourceImporter
    {
        private readonly IDirectoryService _directoryService;

        public ActiveDirectoryUserImporter()
        {
        }

        public ActiveDirectoryUserImporter(
            IUserService userService,
            IUserProfileService userProfileService,
            ISecurityProfileService securityProfileService,
            IUserImportExportService userImportExportService,
            IGroupService groupService,
            IDirectoryService directoryService)
        {
        }

        public string DomainName { get; set; }

        public PAImportExportADSourceFilterType SourceFilterType { get; set; }

        public List<string> ActiveDirectoryOrganizationalUnits { get; set; }

        public List<string> ActiveDirectoryGroups { get; set; }

        public List<string> DirectoryLinkedGroups { get; set; }

        public bool ExcludeChildOU { get; set; }

        public string AttributeName { get; set; }

        public List<string> AttributeValues { get; set; }

        public override async Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            // The import runs on a separate long-running task so that a slow directory read does
            // not hold a thread-pool thread for the whole run.
            return await Task.Factory.StartNew(() =>
            {
                this.PerformImport(concierge);
                // Success is reported here whatever PerformImport returns.
                PATaskResult result = new PATaskResult(PATaskResultState.Success);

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
            validateResult = Check.IfVarIsInvalid(string.Format(LocalizedStrings.Resolve("ErrorMessages", "PARAM_REQUIRED"), "Domain Name"), this.DomainName,
            ValidationErrorType.IsNull);

            // The filter lists are checked only after a Domain Name is present, so a missing
            // domain is always the error reported first.
            if (!validateResult.HasError)
            {
                // Only the list that belongs to the chosen filter type is checked. Filter types
                // not listed here, and the exclude-child and attribute settings, get no checks in
                // this method.
                switch (this.SourceFilterType)
                {
                    case PAImportExportADSourceFilterType.ActiveDirectoryOrganizationalUnits:
                        // A null list fails here. An empty list passes, because the loop below has
                        // nothing to reject.
                        if (this.ActiveDirectoryOrganizationalUnits == null)
                        {
                            return new ValidateResult("Active Directory Organizational Units", this.ActiveDirectoryOrganizationalUnits as object, ValidationErrorType.IsNull);
                        }
                        else
                        {
                            // Only the first null or whitespace entry is reported. For example,
                            // with entries "A", " ", "" the result names index 1, and index 2 is
                            // never reached.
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
                    case PAImportExportADSourceFilterType.ActiveDirectoryGroups:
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
                    case PAImportExportADSourceFilterType.DirectoryLinkedGroups:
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

            // A null return means the settings passed. A ValidateResult comes back only when the
            // Domain Name check found an error.
            return validateResult.HasError ? validateResult : null;
        }

        /// <summary>
        /// Each user is handled in full before the next one starts. That means it is looked up,
        /// created or updated, and then given its group memberships.
        /// </summary>
        public PATaskResult PerformImport(IPATaskConcierge concierge)
        {
            var userList = this.GetAllUsers();
            // The group list is read once and shared by every user, so groups created or changed
            // later in this run are not in it.
            var groupList = this.GetAllGroups();

            foreach (var nu in userList)
            {
                // Group membership is worked out from the directory user before the stored records
                // are looked up.
                var userGroups = this.GetUserGroups(nu, groupList);
                // The user, user profile and security profile are each found by the directory
                // username. Each one can be missing, and AddOrEdit receives whatever is found.
                var user = this._userService.FindUser(nu.Username);
                var userProfile = this._userProfileService.FindUserProfileByUsername(nu.Username);
                var securityProfile = this._securityProfileService.FindSecurityProfile(nu.Username);
                this.AddOrEdit(nu, user, userProfile, securityProfile, concierge);
                // Group assignment always follows AddOrEdit, so it works on the records as they
                // were before this step.
                this.SetGroupsToUser(userGroups, user, userProfile, securityProfile, concierge, groupList);
                // Cancellation is checked only after a user is fully processed. A user is never
                // left with its profile saved but its groups unset. Users already imported stay
                // imported.
                if (concierge.ShouldCancel)
                {
                    return new PATaskResult(PATaskResultState.Cancelled);
                }
            }

            // This second check catches a cancel request that arrives when the user list is empty,
            // since the loop body never runs in that case.
            if (concierge.ShouldCancel)
            {
                return new PATaskResult(PATaskResultState.Cancelled);
            }

            return new PATaskResult(PATaskResultState.Success);
        }

        private void AddOrEdit(NetworkUser nu, User user, UserProfile userProfile, SecurityProfile securityProfile, IPATaskConcierge concierge)
        {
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

        private List<NetworkUser> GetUsersWithFilters(PAImportExportADSourceFilterType filterType, List<string> activeDirectoryOrganizationalUnits, List<string> activeDirectoryGroups, bool excludeChildOU, string attributeName, List<string> attributeValues, string domainName)
        {
            return null;
        }

        private List<NetworkUser> GetAllUsers()
        {
            return null;
        }

        private List<Group> GetAllGroups()
        {
            return null;
        }

        private List<Group> GetUserGroups(NetworkUser nu, List<Group> groupList)
        {
            return null;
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
        }

        private bool ValidateParams(IPATaskLogger logger)
        {
            return true;
        }

        private void EditUser(User existUser, UserProfile userProfile, SecurityProfile securityProfile, IPATaskLogger logger)
        {
        }

        private User CreateUser(User user, UserProfile userProfile, SecurityProfile securityProfile, IPATaskLogger logger)
        {
            return null;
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

        /// <summary>
        /// By default risAdName is empty and createdBy is 0 when the caller supplies neither.
        /// </summary>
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
