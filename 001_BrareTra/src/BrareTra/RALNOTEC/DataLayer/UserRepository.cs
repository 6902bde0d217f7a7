using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SQLite;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Represents a user repository: the users (table User), their licence (UserLicense), web
    /// preferences (UserPreference) and group memberships (GroupMember). A user is active while
    /// licensed; an administrator is a user whose security profile holds every policy. Writes are
    /// saved with the unit of work.
    /// </summary>
    internal partial class UserRepository : BaseRepository<User>, IUserRepository
    {
        public UserRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #region Base

        /// <summary>
        /// With deepLoad the user's security profile is loaded too.
        /// </summary>
        private User Load(User user, bool deepLoad)
        {
            if (deepLoad && user != null)
                user.SecurityProfile = DbContext.SecurityProfiles.Find(user.SecurityProfileId);
            return user;
        }

        private List<User> Load(List<User> users, bool deepLoad)
        {
            users.ForEach(u => Load(u, deepLoad));
            return users;
        }

        private IQueryable<User> Admins
        {
            get { return DbContext.Users.Where(u => DbContext.SecurityProfiles.Any(p => p.SecurityProfileId == u.SecurityProfileId && p.Policies == PAPolicies.BrareTraAdmin)); }
        }

        public User Get(int userId, bool deepLoad = false)
        {
            return Load(DbContext.Users.FirstOrDefault(u => u.UserId == userId), deepLoad);
        }

        public User Get(string uniqueKey, bool deepLoad = false, int companyId = 1)
        {
            return Load(DbContext.Users.FirstOrDefault(u => u.UniqueKey == uniqueKey && u.CompanyId == companyId), deepLoad);
        }

        /// <summary>
        /// networkName is the "DOMAIN\State" value without the domain; the match ignores case.
        /// </summary>
        public User GetByNetworkName(string networkName, bool deepLoad = false, int companyId = 1)
        {
            string name = (networkName ?? "").ToLower();
            return Load(DbContext.Users.FirstOrDefault(u => u.NetworkName.ToLower() == name && u.CompanyId == companyId), deepLoad);
        }

        public User GetBySamCompatibleName(string samName, bool deepLoad = false, int companyId = 1)
        {
            string name = (samName ?? "").ToLower();
            return Load(DbContext.Users.FirstOrDefault(u => u.SamCompatibleName.ToLower() == name && u.CompanyId == companyId), deepLoad);
        }

        public User GetByPIN(string pinCode, bool deepLoad = false)
        {
            return Load(DbContext.Users.FirstOrDefault(u => u.PIN == pinCode), deepLoad);
        }

        public User GetByPINOrCard(string pinCodeOrCard, bool deepLoad = false)
        {
            return Load(DbContext.Users.FirstOrDefault(u => u.PIN == pinCodeOrCard || u.CardData == pinCodeOrCard), deepLoad);
        }

        public User GetByCard(string cardData, bool deepLoad = false)
        {
            return Load(DbContext.Users.FirstOrDefault(u => u.CardData == cardData), deepLoad);
        }

        public List<User> GetUsersByGroup(int groupId)
        {
            return (from u in DbContext.Users
                    join m in DbContext.GroupMembers on u.UserId equals m.ObjectId
                    where m.GroupId == groupId && m.Type == PAGroupMembershipType.User
                    select u).ToList();
        }

        /// <summary>
        /// The password is compared in its stored (encoded) form.
        /// </summary>
        public User GetByPINOrCardAndPassword(string pinCodeOrCard, string password, bool deepLoad = false)
        {
            string encoded = PasswordEncoder.Encode(password);
            return Load(DbContext.Users.FirstOrDefault(u => (u.PIN == pinCodeOrCard || u.CardData == pinCodeOrCard) && u.Password == encoded), deepLoad);
        }

        public User GetByEmail(string emailAddress, bool deepLoad = false)
        {
            string address = (emailAddress ?? "").ToLower();
            return Load(DbContext.Users.FirstOrDefault(u => u.PrimaryEmailAddress.ToLower() == address), deepLoad);
        }

        /// <summary>
        /// The remote print addresses are the user's Google e-mail addresses (a ';' or ','
        /// separated list).
        /// </summary>
        public User GetByRemotePrintEmail(string emailAddress, bool deepLoad = false)
        {
            string address = (emailAddress ?? "").ToLower();
            return Load(DbContext.Users.Where(u => u.GoogleEmailAddresses.ToLower().Contains(address)).ToList()
                .FirstOrDefault(u => u.HasEmailAddress(emailAddress)), deepLoad);
        }

        public List<User> ListByUserProfile(int userProfileId, bool deepLoad = false)
        {
            return Load(DbContext.Users.Where(u => u.UserProfileId == userProfileId).ToList(), deepLoad);
        }

        public List<User> ListAdminsWithPIN()
        {
            return Admins.Where(u => u.PIN != null && u.PIN != "").ToList();
        }

        public List<User> ListHasJobs(DateTime hasJobsSince, bool deepLoad = false, int companyId = 1)
        {
            return Load(DbContext.Users.Where(u => u.CompanyId == companyId && u.DateLastPrint >= hasJobsSince).ToList(), deepLoad);
        }

        public int CountUsersInProfile(int profileId)
        {
            return DbContext.Users.Count(u => u.UserProfileId == profileId && u.IsActive);
        }

        public int CountUsersInSecurityProfile(int securityProfileId)
        {
            return DbContext.Users.Count(u => u.SecurityProfileId == securityProfileId && u.IsActive);
        }

        /// <summary>
        /// Returns the count of admin users, ignoring the specified user.
        /// </summary>
        public int CountAdminUsers(int ignoreUserId)
        {
            return Admins.Count(u => u.UserId != ignoreUserId);
        }

        public List<User> ListAll(bool deepLoad = false, int companyId = 1)
        {
            return Load(DbContext.Users.Where(u => u.CompanyId == companyId).OrderBy(u => u.NetworkName).ToList(), deepLoad);
        }

        public bool Exists(int userId)
        {
            return DbContext.Users.Any(u => u.UserId == userId);
        }

        public bool ExistsAsAdmin(int userId)
        {
            return Admins.Any(u => u.UserId == userId);
        }

        #endregion

        #region UserSearch

        /// <summary>
        /// A page of the users matching the criteria, by network name; totalCount counts all
        /// matches.
        /// </summary>
        public List<UserListItem> ListItemsForSearch(UserSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            IQueryable<User> users = Search(criteria);
            totalCount = users.Count();
            return ToListItems(users.OrderBy(u => u.NetworkName), pageInfo);
        }

        /// <summary>
        /// As ListItemsForSearch, among the queue's remote print service users, the most frequent
        /// printers first.
        /// </summary>
        public List<UserListItem> ListUsersForRemotePrintSearch(UserSearchCriteria criteria, int queueId, PagingInfo pageInfo, out int totalCount)
        {
            List<int> queueUserIds = DbContext.Database.SqlQuery<int>(
                "SELECT s.UserId FROM QueueRemotePrintServiceUsers q JOIN RemotePrintServiceUser s ON s.RemotePrintServiceUserId = q.RemotePrintServiceUserId WHERE q.QueueId = @queueId",
                new SQLiteParameter("@queueId", queueId)).ToList();
            IQueryable<User> users = Search(criteria).Where(u => queueUserIds.Contains(u.UserId));
            totalCount = users.Count();
            return ToListItems(users.OrderByDescending(u => u.DateLastPrint), pageInfo);
        }

        private IQueryable<User> Search(UserSearchCriteria criteria)
        {
            IQueryable<User> users = DbContext.Users;
            if (criteria.CompanyId != 0)
                users = users.Where(u => u.CompanyId == criteria.CompanyId);
            if (!string.IsNullOrEmpty(criteria.FilterText))
            {
                string text = criteria.FilterText.ToLower();
                users = users.Where(u => u.NetworkName.ToLower().Contains(text) || u.DisplayName.ToLower().Contains(text)
                    || (criteria.HasPrimaryEmailAddress && u.PrimaryEmailAddress.ToLower().Contains(text))
                    || (criteria.HasGoogleEmailAddress && u.GoogleEmailAddresses.ToLower().Contains(text)));
            }
            if (criteria.FilterUserProfileId != 0)
                users = users.Where(u => u.UserProfileId == criteria.FilterUserProfileId);
            if (criteria.FilterSecurityProfileId != 0)
                users = users.Where(u => u.SecurityProfileId == criteria.FilterSecurityProfileId);
            if (criteria.ActiveOption == UserActiveSearchOption.ActiveOnly)
                users = users.Where(u => u.IsActive);
            else if (criteria.ActiveOption == UserActiveSearchOption.InactiveOnly)
                users = users.Where(u => !u.IsActive);
            if (criteria.DateModifiedStart != DateTime.MinValue)
                users = users.Where(u => u.DateModified >= criteria.DateModifiedStart);
            if (criteria.DateModifiedEnd != DateTime.MinValue)
                users = users.Where(u => u.DateModified <= criteria.DateModifiedEnd);
            return users;
        }

        private List<UserListItem> ToListItems(IQueryable<User> users, PagingInfo pageInfo)
        {
            if (pageInfo != null && pageInfo.PageSize > 0)
                users = users.Skip(pageInfo.PageIndex * pageInfo.PageSize).Take(pageInfo.PageSize);
            return (from u in users
                    join s in DbContext.SecurityProfiles on u.SecurityProfileId equals s.SecurityProfileId into profiles
                    from s in profiles.DefaultIfEmpty()
                    select new UserListItem
                    {
                        UserId = u.UserId,
                        IsActive = u.IsActive,
                        NetworkName = u.NetworkName,
                        DisplayName = u.DisplayName,
                        PrimaryEmailAddress = u.PrimaryEmailAddress,
                        GoogleEmailAddresses = u.GoogleEmailAddresses,
                        BWAllowanceBalance = u.BWAllowanceBalance,
                        BWAdditionalBalance = u.BWAdditionalBalance,
                        ColorAllowanceBalance = u.ColorAllowanceBalance,
                        ColorAdditionalBalance = u.ColorAdditionalBalance,
                        UserProfileId = u.UserProfileId,
                        SecurityProfileId = u.SecurityProfileId,
                        SecurityProfileName = s.Name,
                        DateModified = u.DateModified
                    }).ToList();
        }

        #endregion UserSearch

        #region User Administration

        public void Create(User toCreate)
        {
            DbContext.Users.Add(toCreate);
        }

        /// <summary>
        /// Writes back the user's own fields; the PIN password is set through SetPINPassword.
        /// </summary>
        public void Update(User toUpdate)
        {
            User stored = DbContext.Users.Find(toUpdate.UserId);
            if (stored == null || ReferenceEquals(stored, toUpdate))
                return;
            string password = stored.Password;
            DbContext.Entry(stored).CurrentValues.SetValues(toUpdate);
            stored.Password = password;
            stored.UserProfileId = toUpdate.UserProfileId;
            stored.SecurityProfileId = toUpdate.SecurityProfileId;
        }

        public void UpdateBalances(User toUpdate)
        {
            User stored = DbContext.Users.Find(toUpdate.UserId);
            if (stored != null)
            {
                stored.BWAllowanceBalance = toUpdate.BWAllowanceBalance;
                stored.ColorAllowanceBalance = toUpdate.ColorAllowanceBalance;
                stored.BWAdditionalBalance = toUpdate.BWAdditionalBalance;
                stored.ColorAdditionalBalance = toUpdate.ColorAdditionalBalance;
            }
        }

        public void UpdateLastActivity(int userId, DateTime? lastActivity = null)
        {
            User stored = DbContext.Users.Find(userId);
            if (stored != null)
                stored.DateLastActivity = lastActivity ?? DateTime.Now;
        }

        public void UpdateLastClientVersion(int userId, string version)
        {
            User stored = DbContext.Users.Find(userId);
            if (stored != null)
                stored.LastClientVersion = version;
        }

        public void UpdateLastPrint(int userId, DateTime? lastPrintTime = null)
        {
            User stored = DbContext.Users.Find(userId);
            if (stored != null)
                stored.DateLastPrint = lastPrintTime ?? DateTime.Now;
        }

        public void UpdateSecurityProfile(int userId, int securityProfileId)
        {
            User stored = DbContext.Users.Find(userId);
            if (stored != null)
                stored.SecurityProfileId = securityProfileId;
        }

        /// <summary>
        /// Activates the user; a licence given is kept for the user (replacing an earlier one).
        /// </summary>
        public void Activate(int userId, UserLicense license)
        {
            User stored = DbContext.Users.Find(userId);
            if (stored == null)
                return;
            stored.IsActive = true;
            stored.DateModified = DateTime.Now;
            if (license != null)
            {
                UserLicense current = DbContext.UserLicenses.Find(userId);
                if (current != null)
                    DbContext.UserLicenses.Remove(current);
                license.UserId = userId;
                DbContext.UserLicenses.Add(license);
            }
        }

        public void Deactivate(int userId, string userModifed)
        {
            User stored = DbContext.Users.Find(userId);
            if (stored != null)
            {
                stored.IsActive = false;
                stored.DateModified = DateTime.Now;
                stored.UserModified = userModifed;
            }
        }

        /// <summary>
        /// Deactivates all users and drops their licences.
        /// </summary>
        public void UnlicenseAll()
        {
            foreach (User user in DbContext.Users.Where(u => u.IsActive))
                user.IsActive = false;
            DbContext.UserLicenses.RemoveRange(DbContext.UserLicenses);
        }

        public void UpdateAllUserZeroBalances(int profileId, decimal newBWBalance, decimal newColorBalance, bool resetAdditional)
        {
            SetBalances(profileId, newBWBalance, newColorBalance, resetAdditional, balance => balance == 0.0m);
        }

        public void UpdateAllUserZeroAndNonNegativeBalances(int profileId, decimal newBWBalance, decimal newColorBalance, bool resetAdditional)
        {
            SetBalances(profileId, newBWBalance, newColorBalance, resetAdditional, balance => balance >= 0.0m);
        }

        public void UpdateAllUserBalances(int profileId, decimal newBWBalance, decimal newColorBalance, bool resetAdditional)
        {
            SetBalances(profileId, newBWBalance, newColorBalance, resetAdditional, balance => true);
        }

        /// <summary>
        /// For each active user of the profile, each allowance the test accepts is set (and, with
        /// resetAdditional, its additional balance cleared).
        /// </summary>
        private void SetBalances(int profileId, decimal newBWBalance, decimal newColorBalance, bool resetAdditional, Func<decimal, bool> applies)
        {
            foreach (User user in DbContext.Users.Where(u => u.UserProfileId == profileId && u.IsActive).ToList())
            {
                if (applies(user.BWAllowanceBalance))
                {
                    user.BWAllowanceBalance = newBWBalance;
                    if (resetAdditional)
                        user.BWAdditionalBalance = 0.0m;
                }
                if (applies(user.ColorAllowanceBalance))
                {
                    user.ColorAllowanceBalance = newColorBalance;
                    if (resetAdditional)
                        user.ColorAdditionalBalance = 0.0m;
                }
            }
        }

        /// <summary>
        /// Stores the password encoded unless it already is; requireReset makes the user set
        /// another at the next login.
        /// </summary>
        public void SetPINPassword(int userId, string password, bool requireReset, bool alreadyEncoded = false)
        {
            User stored = DbContext.Users.Find(userId);
            if (stored != null)
            {
                stored.Password = alreadyEncoded ? password : PasswordEncoder.Encode(password);
                stored.MustResetPINPassword = requireReset;
                stored.DateModified = DateTime.Now;
            }
        }

        public void SetPIN(int userId, string pinCode)
        {
            User stored = DbContext.Users.Find(userId);
            if (stored != null)
            {
                stored.PIN = pinCode;
                stored.DateModified = DateTime.Now;
            }
        }

        public void SetCard(int userId, string cardData)
        {
            User stored = DbContext.Users.Find(userId);
            if (stored != null)
            {
                stored.CardData = cardData;
                stored.DateModified = DateTime.Now;
            }
        }

        /// <summary>
        /// The user goes with their licence, preferences and group memberships.
        /// </summary>
        public void Delete(int userId)
        {
            User stored = DbContext.Users.Find(userId);
            if (stored == null)
                return;
            DbContext.UserLicenses.RemoveRange(DbContext.UserLicenses.Where(l => l.UserId == userId));
            DbContext.UserPreferences.RemoveRange(DbContext.UserPreferences.Where(p => p.UserId == userId));
            DbContext.GroupMembers.RemoveRange(DbContext.GroupMembers.Where(m => m.ObjectId == userId && m.Type == PAGroupMembershipType.User));
            DbContext.Users.Remove(stored);
        }

        #endregion

        #region User Profiles

        public void MoveAllToUserProfile(int oldUserProfile, int newUserProfile, string userModified = "SYSTEM")
        {
            foreach (User user in DbContext.Users.Where(u => u.UserProfileId == oldUserProfile))
            {
                user.UserProfileId = newUserProfile;
                user.DateModified = DateTime.Now;
                user.UserModified = userModified;
            }
        }

        #endregion

        #region Security Profiles

        public void MoveAllToSecurityProfile(int oldSecurityProfile, int newSecurityProfile, string userModified = "SYSTEM")
        {
            foreach (User user in DbContext.Users.Where(u => u.SecurityProfileId == oldSecurityProfile))
            {
                user.SecurityProfileId = newSecurityProfile;
                user.DateModified = DateTime.Now;
                user.UserModified = userModified;
            }
        }

        #endregion

        #region Preferences

        public void CreatePreferences(UserPreference toCreate)
        {
            DbContext.UserPreferences.Add(toCreate);
        }

        public void UpdatePreferences(UserPreference toUpdate)
        {
            UserPreference stored = DbContext.UserPreferences.Find(toUpdate.UserId);
            if (stored != null && !ReferenceEquals(stored, toUpdate))
                DbContext.Entry(stored).CurrentValues.SetValues(toUpdate);
        }

        public UserPreference GetPreferences(int userId)
        {
            return DbContext.UserPreferences.Find(userId);
        }

        #endregion

        #region License

        public UserLicense GetLicense(int userId)
        {
            return DbContext.UserLicenses.Find(userId);
        }

        #endregion

        #region GroupMembership

        public void AddToGroup(int userId, int groupId)
        {
            if (!IsMemberOfGroup(userId, groupId))
                DbContext.GroupMembers.Add(new GroupMember { GroupId = groupId, ObjectId = userId, Type = PAGroupMembershipType.User });
        }

        public void RemoveFromGroup(int userId, int groupId)
        {
            DbContext.GroupMembers.RemoveRange(DbContext.GroupMembers.Where(m => m.GroupId == groupId && m.ObjectId == userId && m.Type == PAGroupMembershipType.User));
        }

        public bool IsMemberOfGroup(int userId, int groupId)
        {
            return DbContext.GroupMembers.Any(m => m.GroupId == groupId && m.ObjectId == userId && m.Type == PAGroupMembershipType.User);
        }

        #endregion
    }
}
