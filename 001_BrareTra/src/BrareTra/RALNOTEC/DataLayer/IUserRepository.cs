using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Interface for the User Repository.
    /// </summary>
    public interface IUserRepository
    {
        /// <summary>
        /// Inserts a new user record.
        /// </summary>
        void Create(User toAdd);

        /// <summary>
        /// Writes back the user record.
        /// </summary>
        void Update(User toUpdate);

        /// <summary>
        /// Writes only the balance fields, leaving the rest of the record untouched.
        /// </summary>
        void UpdateBalances(User toUpdate);

        /// <summary>
        /// Marks the user active and attaches the given license to the user.
        /// </summary>
        void Activate(int userId, UserLicense license);

        /// <summary>
        /// Marks the user inactive and records who made the change.
        /// </summary>
        void Deactivate(int userId, string userModified);
        
        /// <summary>
        /// Removes the license from every user.
        /// </summary>
        void UnlicenseAll();

        /// <summary>
        /// Sets the given balances for every user in the profile, whatever their current balance.
        /// </summary>
        void UpdateAllUserBalances(int profileId, decimal newBWBalance, decimal newColorBalance, bool resetAdditional);

        /// <summary>
        /// Sets the given balances only for users in the profile whose balance is zero.
        /// </summary>
        void UpdateAllUserZeroBalances(int profileId, decimal newBWBalance, decimal newColorBalance, bool resetAdditional);

        /// <summary>
        /// Sets the given balances for users in the profile whose balance is zero or positive,
        /// leaving negative balances unchanged.
        /// </summary>
        void UpdateAllUserZeroAndNonNegativeBalances(int profileId, decimal newBWBalance, decimal newColorBalance, bool resetAdditional);

        /// <summary>
        /// A null time records the current time.
        /// </summary>
        void UpdateLastActivity(int userId, DateTime? lastActivity = null);

        void UpdateLastClientVersion(int userId, string version);

        /// <summary>
        /// A null time records the current time.
        /// </summary>
        void UpdateLastPrint(int userId, DateTime? lastPrintTime = null);

        void UpdateSecurityProfile(int userId, int securityProfileId);

        void Delete(int userId);

        /// <summary>
        /// alreadyEncoded says the password has already been encoded, so it is stored as given
        /// instead of being encoded again.
        /// </summary>
        void SetPINPassword(int userId, string password, bool requireReset, bool alreadyEncoded = false);

        /// <summary>
        /// Stores the PIN code for the user.
        /// </summary>
        void SetPIN(int userId, string pinCode);

        /// <summary>
        /// Stores the card data for the user.
        /// </summary>
        void SetCard(int userId, string cardData);

        #region Groups
        /// <summary>
        /// Adds the user to the specified group
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="groupId"></param>
        void AddToGroup(int userId, int groupId);

        /// <summary>
        /// Removes user from specified group if a member.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="groupId"></param>
        void RemoveFromGroup(int userId, int groupId);

        /// <summary>
        /// Checks if user is a member of the specified group.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="groupId"></param>
        bool IsMemberOfGroup(int userId, int groupId);
        #endregion

        /// <summary>
        /// True when a user with this id exists.
        /// </summary>
        bool Exists(int userId);

        /// <summary>
        /// True when the user exists and holds an admin security role.
        /// </summary>
        bool ExistsAsAdmin(int userId);

        /// <summary>
        /// With deepLoad true, profile and group data are loaded along with the user.
        /// </summary>
        User Get(int userId, bool deepLoad = false);

        /// <summary>
        /// The unique key is looked up within one company, company 1 by default.
        /// </summary>
        User Get(string uniqueKey, bool deepLoad = false, int companyId = 1);

        /// <summary>
        /// Returns the user with this PIN, or nothing if no user has it.
        /// </summary>
        User GetByPIN(string pinCode, bool deepLoad = false);

        /// <summary>
        /// The users other than the named one that hold the PIN.
        /// </summary>
        List<User> GetUserByPIN(string pinCode, string exceptUsername);

        /// <summary>
        /// One value is matched against both the PIN and the card data.
        /// </summary>
        User GetByPINOrCard(string pinCodeOrCard, bool deepLoad = false);

        /// <summary>
        /// Matches the PIN or card first, then also requires the password to match.
        /// </summary>
        User GetByPINOrCardAndPassword(string pinCodeOrCard, string password, bool deepLoad = false);

        /// <summary>
        /// Returns the user registered to this card data.
        /// </summary>
        User GetByCard(string cardData, bool deepLoad = false);

        /// <summary>
        /// Looks up the user's own email address.
        /// </summary>
        User GetByEmail(string emailAddress, bool deepLoad = false);

        /// <summary>
        /// Looks up only the addresses registered for remote print.
        /// </summary>
        User GetByRemotePrintEmail(string emailAddress, bool deepLoad = false);

        /// <summary>
        /// The network name is looked up within one company, company 1 by default.
        /// </summary>
        User GetByNetworkName(string networkName, bool deepLoad = false, int companyId = 1);
     
        /// <summary>
        /// Get by the name used by SAM -> domain\name or server\name
        /// </summary>
        /// <param name="samName"></param>
        /// <param name="deepLoad"></param>
        /// <param name="companyId"></param>
        /// <returns></returns>
        User GetBySamCompatibleName(string samName, bool deepLoad = false, int companyId = 1);

        /// <summary>
        /// Gets all the users that are in a group by their Ids.
        /// </summary>
        /// <param name="groupId"></param>
        List<User> GetUsersByGroup(int groupId);

        /// <summary>
        /// Retrieves all the users with administrator rights with a pin code set.
        /// </summary>
        List<User> ListAdminsWithPIN();

        /// <summary>
        /// Lists users whose main profile is the given one.
        /// </summary>
        List<User> ListByUserProfile(int userProfileId, bool deepLoad = false);

        /// <summary>
        /// Lists the users of one company, company 1 by default.
        /// </summary>
        List<User> ListAll(bool deepLoad = false, int companyId = 1);

        /// <summary>
        /// Retrieves a list of all the users that have had activity since the specified date.
        /// </summary>
        /// <param name="hasJobsSince"></param>
        /// <param name="deepLoad">Will include all user profile and group data if true.</param>
        /// <param name="companyId"></param>
        /// <returns></returns>
        List<User> ListHasJobs(DateTime hasJobsSince, bool deepLoad = false, int companyId = 1);

        /// <summary>
        /// Searches for a list of users using the specified criteria.
        /// Only returns simple information with only the specified page size.
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="pageInfo"></param>
        /// <param name="totalCount"></param>
        /// <returns></returns>
        List<UserListItem> ListItemsForSearch(UserSearchCriteria criteria, PagingInfo pageInfo, out int totalCount);

        /// <summary>
        /// Lists user items that match the specified search criteria, but are only intended for Remote Print Service selection.
        /// Can return a smarter list of users, where each user has any addresses mapped to that queue, and also orders the 
        /// list by print frequency instead of last name.
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="queueId"></param>
        /// <param name="pageInfo"></param>
        /// <param name="totalCount">The total number of records found matching the search</param>
        List<UserListItem> ListUsersForRemotePrintSearch(UserSearchCriteria criteria, int queueId, PagingInfo pageInfo, out int totalCount);

        /// <summary>
        /// Adds user preferences for a user.
        /// </summary>
        /// <param name="toCreate"></param>
        void CreatePreferences(UserPreference toCreate);

        /// <summary>
        /// Updates user preferences for a user.
        /// </summary>
        /// <param name="toUpdate"></param>
        void UpdatePreferences(UserPreference toUpdate);

        /// <summary>
        /// Gets the user preferences for a user.
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        UserPreference GetPreferences(int userId);

        /// <summary>
        /// Gets the user's archived licensing data.
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        UserLicense GetLicense(int userId);

        /// <summary>
        /// Gets the total number of users that belong to a User Profile.
        /// This ONLY checks the main belongs to association, not the additional profile association.
        /// </summary>
        /// <param name="profileId"></param>
        /// <returns></returns>
        int CountUsersInProfile(int profileId);

        /// <summary>
        /// Gets the number of users that belong to a Security Profile.
        /// </summary>
        /// <param name="securityProfileId"></param>
        /// <returns></returns>
        int CountUsersInSecurityProfile(int securityProfileId);

        /// <summary>
        /// Retrieves the total count of administrator security level profiles that have users assigned to them.
        /// </summary>
        /// <param name="ignoreUserId">If set to a value greater than 0, this specific user will be ignored from the count.</param>
        /// <returns></returns>
        int CountAdminUsers(int ignoreUserId);

        /// <summary>
        /// Moves all users from a specific User Profile to another.
        /// </summary>
        /// <param name="oldUserProfile"></param>
        /// <param name="newUserProfile"></param>
        /// <param name="userModified"></param>
        void MoveAllToUserProfile(int oldUserProfile, int newUserProfile, string userModified = "SYSTEM");

        /// <summary>
        /// Moves all users from a specific Security Profile to another.
        /// </summary>
        /// <param name="oldSecurityProfile"></param>
        /// <param name="newSecurityProfile"></param>
        /// <param name="userModified"></param>
        void MoveAllToSecurityProfile(int oldSecurityProfile, int newSecurityProfile, string userModified = "SYSTEM");

    }
}
