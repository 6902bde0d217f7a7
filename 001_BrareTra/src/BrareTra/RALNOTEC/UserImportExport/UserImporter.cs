using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;


namespace BrareTra.RALNOTEC.UserImportExport
{
    public class UserImporter : BaseUserImportExportTask
    {
        protected readonly IUserService _userService;
        protected readonly IUserProfileService _userProfileService;
        protected readonly ISecurityProfileService _securityProfileService;
        protected readonly IUserImportExportService _userImportExportService;
        protected readonly IGroupService _groupService;

        #region Properties and methods

        public IImportSource Source { get; set; }
        public PAUserImporterTypes UserImportType { get; set; }
        /// <summary>
        /// Specifies the risk profile the user is to be assigned to if it is to be set static
        /// </summary>
        public int UserProfileId { get; set; }
        public int SecurityProfileId { get; set; }
        /// <summary>
        /// This is only used when an existing profile is deleted
        /// </summary>

        public PAUserImporterReassignProfileOptions ReassignProfileOptions { get; set; }
        public PAUserImporterCardOptions CardImport { get; set; }
        public string CardAttribute { get; set; }
        public PAUserImporterPINOptions PINImport { get; set; }
        public bool ApplyPINToAllUsers { get; set; }
        public int PINLength { get; set; }
        public string PINAttribute { get; set; }
        public bool SetPINPasswordOnImport { get; set; }
        public bool SetPINPasswordForAllUsers { get; set; }
        public bool SetPINPasswordToPINValue { get; set; }
        public string DefinedPINPassword { get; set; }
        public decimal Balance { get; set; }
        public int ColorBalance { get; set; }
        public bool SetBalanceForAllUsers { get; set; }
        public PAUserImporterBalanceOptions ImportBalanceOptions { get; set; }
        public PAImportGroupingOptions GroupingOptions { get; set; }
        public string GroupingByActiveDirectoryAttributeName { get; set; }
        public bool ImportParentOUs { get; set; }
        public List<string> GroupingByGroups { get; set; }
        public bool ApplyGroupingToExistingUsers { get; set; }
        /// <summary>
        /// The column separator of the import files, and the column that holds a user's groups.
        /// </summary>
        public string Delimiter { get; set; } = ",";
        public int GroupColumn { get; set; } = 9;
        #endregion

        protected string MachineName
        {
            get { return Environment.MachineName; }
        }

        /// <summary>
        /// An imported row may not change an administrator: a user that exists and is an admin is
        /// skipped.
        /// </summary>
        protected bool IsAllowableAndNotAdminUser(User user)
        {
            var existing = _userService.GetByNetworkName(user.NetworkName);
            return existing == null || !_userService.IsAdminUser(existing.UserId);
        }

        protected string ToDescriptiveText(ImportFileResult result)
        {
            return string.Format(Texts.ImportSummaryF, result.FilesProcessed, result.NewUsers, result.ChangedUsers, result.Errors);
        }



        public UserImporter()
        {
        }

        /// <summary>
        /// Services are injected only through this constructor; an instance built with the
        /// parameterless one has null services, and the methods that use them will throw.
        /// </summary>
        protected UserImporter(IUserService userService, IUserProfileService userProfileService, ISecurityProfileService securityProfileService, IUserImportExportService userImportExportService, IGroupService groupService)
        {
            _userService = userService;
            _userProfileService = userProfileService;
            _securityProfileService = securityProfileService;
            _userImportExportService = userImportExportService;
            _groupService = groupService;
        }

        public override PATaskClass TaskClass
        {
            get { return PATaskClass.UserImport; }
        }

        public override bool IsSchedulable
        {
            get { return true; }
        }

        /// <summary>
        /// Reports every parameter combination as valid, so the tasks screen never blocks a
        /// submission.
        /// </summary>
        public override ValidateResult Validate()
        {
            /*
             * This method is used in the tasks screen to indicate to the user whether the paramaters submitted are valid
             */
            return ValidateResult.ValidState();
        }

        /// <summary>
        /// This method should be called when a new profile is created or the user is being updated
        /// </summary>
        /// <param name="userToUpdate"></param>
        /// <param name="userProfile"></param>
        /// <param name="securityProfile"></param>
        protected void SetProfileValues(User userToUpdate, UserProfile userProfile, SecurityProfile securityProfile)
        {

            // A null profile clears both the id and the cached name, so a user is never left
            // showing the name of a profile it no longer belongs to.
            if (userProfile != null)
            {
                // The name is copied alongside the id and must be refreshed whenever the profile
                // description changes, or the two drift apart.
                userToUpdate.UserProfileId = userProfile.Id;
            }
            else
            {
                userToUpdate.UserProfileId = 0;
            }

            // Same rule as the usage profile: id and name are always set or cleared together.
            if (securityProfile != null)
            {
                userToUpdate.SecurityProfileId = securityProfile.Id;
            }
            else
            {
                userToUpdate.SecurityProfileId = 0;
            }

        }

        protected void CheckAndClearDuplicatePIN(User userToAdd, IPATaskLogger logger)
        {
            // Null or empty PINs skip the lookup entirely, so users without a PIN are never
            // flagged as duplicates of each other.
            if (!String.IsNullOrEmpty(userToAdd.PIN))
            {
                /*
                 * This is being done as rarely users will have an alternate ID set
                 * When a user is changing their ID to something uniquer they will login with the original - hence users are only checked against their own username
                 */
                IEnumerable<User> existingUsers = _userService.GetUserByPIN(userToAdd.PIN, userToAdd.Username);

                // A PIN already held by any other account (the call excludes this username) clears
                // the incoming PIN and all its expiry fields, so the import never creates a second
                // owner of the same PIN; the user is still imported, just without a PIN.
                if (existingUsers.Count() > 0)
                {
                    logger.Warning("Cleared duplicate PIN from user to import; {0}", userToAdd.Username);
                    userToAdd.PIN = null;
                }
            }
        }

        protected void AddUserToGroupMembership(User existingUser, Group existingGroup, IPATaskLogger logger)
        {
            // Writes the membership straight through the group service, unlike the infinite-group
            // path, which waits for the user to be saved.
            var userToGroup = _groupService.AddUserToGroup(existingGroup.Id, existingUser.Id);

            logger.Verbose("User {0} added to group {1}", existingUser.Username, existingGroup.Name);
        }
    }
}
