using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Filters a user search by whether users are active.
    /// </summary>
    public enum UserActiveSearchOption
    {
        /// <summary>
        /// Returns both active and inactive users.
        /// </summary>
        All,
        /// <summary>
        /// Returns only active users.
        /// </summary>
        ActiveOnly,
        /// <summary>
        /// Returns only inactive users.
        /// </summary>
        InactiveOnly
    }

    /// <summary>
    /// Interface for the User Service
    /// </summary>
    public interface IUserService
    {
        #region Special Retrieval
        /// <summary>
        /// Gets a paatracking user object from either the Network Name for users on the network, or the Network Email for remote print service users.
        /// If it cannot be found, the applicable settings will be checked, and a new user will be created and returned.
        /// </summary>
        /// <param name="networkName"></param>
        /// <param name="toUser"></param>
        /// <returns></returns>
        ValidateResult GetOrCreate(string networkName, PANetworkType networkType, out User toUser);

        /// <summary>
        /// The id jobs of queues that hide their users are recorded under.
        /// </summary>
        int? GetAnonymousUserId();

        /// <summary>
        /// Gets a paatracking user object from the NetworkUser object, verifying network name and email address.
        /// If it cannot be found, the applicable settings will be checked, and a new user will be created and returned.
        /// </summary>
        /// <param name="fromUser"></param>
        /// <param name="toUser"></param>
        ValidateResult GetOrCreate(NetworkUser fromUser, out User toUser);

        /// <summary>
        /// Retrieve by the combination of network name and email address. Will not use any integration settings. Will not verify if user already existed.
        /// </summary>
        /// <param name="fromUser"></param>
        /// <param name="toUser"></param>
        /// <returns></returns>
        ValidateResult GetByNetworkUser(NetworkUser fromUser, out User toUser);        

        /// <summary>
        /// Gets the user with the specified ID.
        /// </summary>
        User GetById(int userId, bool includeProfiles);

        /// <summary>
        /// Gets the paatracking user object from the PIN or card data.
        /// </summary>
        /// <param name="pinCodeOrCard"></param>
        /// <param name="includeProfiles"></param>
        /// <returns></returns>
        User GetByPINOrCard(string pinCodeOrCard, bool includeProfiles);

        /// <summary>
        /// Gets the paatracking user object from the PIN or card data -and- password.
        /// </summary>
        /// <param name="pinCodeOrCard"></param>
        /// <param name="password"></param>
        /// <param name="includeProfiles"></param>
        /// <returns></returns>
        User GetByPINOrCardAndPassword(string pinCodeOrCard, string password, bool includeProfiles);

        /// <summary>
        /// Gets a user by searching for one of the user or remote print service email addresses.
        /// </summary>
        /// <param name="emailAddress"></param>
        /// <param name="searchRemotePrintAddresses"></param>
        /// <param name="includeProfiles"></param>
        /// <returns></returns>
        User GetByEmail(string emailAddress, bool searchRemotePrintAddresses, bool includeProfiles);

        /// <summary>
        /// The guid a mobile app's user is known by: the directory (Azure AD) object id kept as the
        /// unique key of the user with the e-mail address, else one encoded from the address.
        /// </summary>
        System.Guid GetUserGuidViaAzureADIdOrEmailEncoded(string emailAddress);

        /// <summary>
        /// Gets a user using one of their remote print data addresses.
        /// </summary>
        /// <param name="emailAddress"></param>
        /// <param name="includeProfiles"></param>
        /// <returns></returns>
        User GetByRemotePrintEmail(string emailAddress, bool includeProfiles);

        /// <summary>
        /// Gets a user selected by their unique key (network/license/domain key).
        /// This truly should always return a user as it should only be used for users who are in the system.
        /// </summary>
        User GetByUniqueKey(string uniqueKey, bool includeProfiles, int companyId = 1);

        /// <summary>
        /// Gets a user object just from the network name (if that feature is enabled in system settings).
        /// Will return null if security level is not for PINLess login, or if the setting is not enabled
        /// </summary>
        User GetByPIN(string pinCode, bool includeProfiles = false);

        /// <summary>
        /// The users other than the named one that hold the PIN (the user importer's duplicate check).
        /// </summary>
        IEnumerable<User> GetUserByPIN(string pinCode, string exceptUsername);

        /// <summary>
        /// The network name is looked up within one company, company 1 by default.
        /// </summary>
        User GetByNetworkName(string networkName, bool includeProfiles = false, int companyId = 1);

        #endregion

        /// <summary>
        /// Gets all the users.
        /// </summary>
        /// <param name="includeProfiles"></param>
        List<User> GetAll(bool includeProfiles);        

        /// <summary>
        /// Gets all the users, without their profiles.
        /// </summary>
        List<User> RetrieveAll();

        /// <summary>
        /// Gets all the users that are in a specified group.
        /// </summary>
        /// <param name="groupId"></param>
        List<User> GetUsersByGroup(int groupId);        
        
        /// <summary>
        /// Gets a paged result set of user data for lookup views.
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="pageInfo"></param>
        /// <param name="totalCount"></param>
        List<UserListItem> Search(UserSearchCriteria criteria, PagingInfo pageInfo, out int totalCount);

        /// <summary>
        /// The company's users whose names hold the term, the pager's page of them; its TotalItems set.
        /// </summary>
        List<UserListItem> ListUsersForTypeahead(int companyId, PagingInfo pager, string searchTerm);

        /// <summary>
        /// Search meant for looking up a user to remote print a job through the Print Portal.
        /// Only records matching a user which has that queue/server in their mapped destinations will be returned.
        /// Records will be ordered by print frequency, rather than by last name alphabetically.
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="queueId"></param>
        /// <param name="pageInfo"></param>
        /// <param name="totalCount"></param>
        /// <returns></returns>
        List<UserListItem> SearchForRemotePrintService(UserSearchCriteria criteria, int queueId, PagingInfo pageInfo, out int totalCount);

        /// <summary>
        /// Gets the number of print jobs the user has had in all activity the system has imported.
        /// </summary>
        /// <param name="userId"></param>
        int GetJobCountForUser(int userId);

        /// <summary>
        /// The result carries the reason when the user is not active.
        /// </summary>
        ValidateResult CheckUserIsActive(int userId);

        /// <summary>
        /// Same check for a user that has already been loaded.
        /// </summary>
        ValidateResult CheckUserIsActive(User user);

        /// <summary>
        /// With takeLicense false, the user is activated without taking a license.
        /// </summary>
        ValidateResult ActivateUser(int userId, bool takeLicense = true);

        /// <summary>
        /// Same as above for a user that has already been loaded.
        /// </summary>
        ValidateResult ActivateUser(User user, bool takeLicense = true);

        /// <summary>
        /// Records who deactivated the user; "SYSTEM" is used when no name is given.
        /// </summary>
        ValidateResult DeactivateUser(int userId, string userModified = "SYSTEM");

        /// <summary>
        /// Used for bulk import, performing just the insert/update operation the database repo pattern. 
        /// Does not perform any recalculation of users valid from date, last used values, etc.
        /// If the password is not already encoded, it will be encoded during this process.
        /// If a user already exists in the system, they will be updated, even if identity columns are changed.
        /// </summary>
        /// <param name="toInsert"></param>
        /// <param name="pinPassword"></param>
        /// <param name="passwordAlreadyEncoded"></param>
        ValidateResult BulkInsertUser(User toInsert, string pinPassword = null, bool passwordAlreadyEncoded = false);

        /// <summary>
        /// With ignoreProfileBalances true, the user is created without the starting balances from
        /// their profile.
        /// </summary>
        ValidateResult CreateUser(User toCreate, bool ignoreProfileBalances = false);

        /// <summary>
        /// Validates the user before storing; failures come back in the result.
        /// </summary>
        ValidateResult UpdateUser(User toUpdate);

        /// <summary>
        /// Used for updating a user in the system when they were imported from AD, a network group, or remote print.
        /// Will query the system settings to determine updating behavior needed if the network id or email address was
        /// the primary way the user record was found in the database.
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        ValidateResult UpdateImportedUser(User toUpdate);

        /// <summary>
        /// Deletion is validated first, so a refusal is reported in the result.
        /// </summary>
        ValidateResult DeleteUser(int id);

        /// <summary>
        /// Moves the user into an admin security profile.
        /// </summary>
        ValidateResult SetUserToAdmin(int id);

        #region Preferences
        /// <summary>
        /// Gets the last values the user used for a custom field.
        /// </summary>
        /// <param name="userId"></param>
        List<CustomFieldValue> GetLastUsedValues(int userId);

        /// <summary>
        /// Updates the users last used values for custom fields.
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        ValidateResult UpdateLastUsedValues(UserPreference toUpdate);
        
        /// <summary>
        /// Gets the users web preferences.
        /// </summary>
        /// <param name="userId"></param>
        UserPreference GetPreferences(int userId);

        /// <summary>
        /// Updates the users web preferences.
        /// </summary>
        /// <param name="toUpdate"></param>
        ValidateResult UpdatePreferences(UserPreference toUpdate);

        /// <summary>
        /// Updates the users last activity
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        ValidateResult UpdateLastActivity(int userId);


        /// <summary>
        /// Replaces the user's saved favorites.
        /// </summary>
        void UpdateFavorites(int userId, UserFavorites favorites);

        /// <summary>
        /// A helper call specifically used by the web to get the user's preferred date time settings for the site.
        /// </summary>
        /// <param name="userId"></param>
        DateTimePreference GetDateTimePreference(int userId);
        #endregion  //preferences
        #region Additional Methods
        /// <summary>
        /// Adds an additional network email address to the user.
        /// The address will be added to the first user that has it already.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="emailAddress"></param>
        /// <param name="addedTo"></param>
        ValidateResult AddEmailAccountToUser(int userId, string emailAddress, out User addedTo, out bool wasNewAddress);

        /// <summary>
        /// Resets the PIN password with the specified value, encrypts it, and sets the setting to train the user to reset it 
        /// to something else at the next login.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="newPassword"></param>
        /// <param name="confirmPassword"></param>
        ValidateResult ResetPINPassword(int userId, string newPassword, string confirmPassword);

        /// <summary>
        /// Sets the specified value as the PIN password, encrypts it, 
        /// and sets the setting to train the user to reset it to something else at the next login.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <param name="requireReset"></param>
        ValidateResult SetPINPassword(int userId, string password, bool requireReset);

        /// <summary>
        /// Registers the card data to the user.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="cardData"></param>
        /// <param name="cardPassword">If a password is required for cards, it must be supplied on the initial card import.</param>
        ValidateResult RegisterCard(int userId, string cardData, string cardPassword = null);

        /// <summary>
        /// The client web API's user calls (UsersController): the card of a smart-card sign-in
        /// registered to the user (IsNew when this call did it) and its PIN; the PIN password set;
        /// the user saved; the desktop client version it signed in with; the user's reference of a
        /// type in an outside system.
        /// </summary>
        UserCard AddCardIfNeeded(User user, string cardNumber);
        /// <summary>The card registered to the signed-in user (the request's principal), answering the user's network name.</summary>
        bool RegisterCard(string cardData, string cardPassword, out string username);
        void SetUserCardPIN(User user, string cardNumber, string pin);
        bool SetUserPassword(User user, string password);
        ValidateResult SaveUser(User user);
        void UpdateLastClientVersion(User user, string version);
        string GetUserAliasByType(int userId, string aliasType);
        #endregion

        #region Groups
        /// <summary>
        /// Adds the user to the specified group
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="groupId"></param>
        ValidateResult AddToGroup(int userId, int groupId);

        /// <summary>
        /// Removes user from specified group if a member.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="groupId"></param>
        ValidateResult RemoveFromGroup(int userId, int groupId);

        /// <summary>
        /// Checks if user is a member of the specified group.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="groupId"></param>
        bool IsMemberOfGroup(int userId, int groupId);
        #endregion  //groups
        /// <summary>
        /// True when the user holds an admin security role.
        /// </summary>
        bool IsAdminUser(int userId);

        /// <summary>
        /// Produces a PIN of the given length that no existing user has, using digits only unless
        /// isAlphaNumeric is true.
        /// </summary>
        string GenerateUniquePin(int length, bool isAlphaNumeric);
    }

    /// <summary>
    /// An enumaration to tell the service how it should attempt to balance users associated with a job.
    /// CheckAndUpdate : The default balance check/updates should be performed. (Costs more)
    /// UpdateOnly : If user can be found, do not check balance, just update. (Costs less)
    /// Ignore : Do not check balances, do not update user, just set on the job if user is found. (Costs very little)
    /// </summary>
    public enum PAJobBalanceOption
    {
        /// <summary>
        /// Checks and updates balances.
        /// </summary>
        CheckAndUpdate,
        /// <summary>
        /// Updates balances without checking them.
        /// </summary>
        UpdateOnly,
        /// <summary>
        /// Leaves balances untouched.
        /// </summary>
        Ignore
    }
}
