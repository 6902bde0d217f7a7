using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SQLite;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Represents a user repository.
    /// </summary>
    internal partial class UserRepository : BaseRepository<User>, IUserRepository
    {
        public UserRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #region Base

        /// <summary>
        /// With deepLoad the user's security profile and user profile are loaded too.
        /// </summary>
        private User Load(User user, bool deepLoad)
        {
            if (deepLoad && user != null)
            {
                user.SecurityProfile = DbContext.SecurityProfiles.Find(user.SecurityProfileId);
                user.UserProfile = DbContext.UserProfiles.Find(user.UserProfileId);
            }
            return user;
        }

        private List<User> Load(List<User> users, bool deepLoad)
        {
            users.ForEach(u => Load(u, deepLoad));
            return users;
        }

        /// <summary>
        /// The administrators: users whose security profile holds every policy.
        /// </summary>
        private static IQueryable<User> Admins(BrareTraEntities context)
        {
            return context.Users.Where(u => context.SecurityProfiles.Any(p => p.SecurityProfileId == u.SecurityProfileId && p.Policies == PAPolicies.BrareTraAdmin));
        }

        /// <summary>
        /// Gets a user by id.
        /// </summary>
        /// <param name="userId">Id of user.</param>
        /// <param name="deepLoad"></param>
        /// <returns></returns>
        public User Get(int userId, bool deepLoad = false)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query
                IQueryable<User> q = brareTraContext.Users.Where(u => u.UserId == userId);
                // With deepLoad the user's security profile is loaded too.
                
                // Get the user and return it
                return Load(q.FirstOrDefault(), deepLoad);
            }
        }

        /// <summary>
        /// Gets a user by uniquekey
        /// </summary>
        /// <param name="uniqueKey"></param>
        /// <returns></returns>
        public User Get(string uniqueKey, bool deepLoad = false, int companyId = 1)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query
                IQueryable<User> q = brareTraContext.Users.Where(u => (u.UniqueKey == uniqueKey && u.CompanyId == companyId));

                // Get the user and return it
                return Load(q.FirstOrDefault(), deepLoad);
            }
        }

        /// <summary>
        /// Gets a user by network name.
        /// </summary>
        /// <param name="networkName">Network name of user. This is the "DOMAIN\State" value, without the domain.</param>
        /// <param name="deepLoad"></param>
        /// <returns></returns>
        public User GetByNetworkName(string networkName, bool deepLoad = false, int companyId = 1)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query
                IQueryable<User> q = brareTraContext.Users
                	.WhereNetworkUser(companyId, networkName);


                // Get the user and return it
                return Load(q.FirstOrDefault(), deepLoad);
            }
        }

        /// <summary>
        /// Gets a user by SAM compatible name.
        /// </summary>
        /// <param name="samName">Network name of user.</param>
        /// <param name="deepLoad"></param>
        /// <returns></returns>
        public User GetBySamCompatibleName(string samName, bool deepLoad = false, int companyId = 1)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query
                IQueryable<User> q = brareTraContext.Users.WhereSamCompatibleName(companyId, samName);

                // Get the user and return it
                return Load(q.FirstOrDefault(), deepLoad);
            }
        }

        /// <summary>
        /// Gets a user by PIN.
        /// </summary>
        /// <param name="pinCode">PIN code of user.</param>
        /// <param name="deepLoad"></param>
        /// <returns></returns>
        public User GetByPIN(string pinCode, bool deepLoad = false)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query
                IQueryable<User> q = brareTraContext.Users.Where(u => u.PIN == pinCode);

                // Get the user and return it
                return Load(q.FirstOrDefault(), deepLoad);
            }
        }

        /// <summary>
        /// The users other than the named one that hold the PIN.
        /// </summary>
        public List<User> GetUserByPIN(string pinCode, string exceptUsername)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                return brareTraContext.Users.Where(u => u.PIN == pinCode && u.UserName != exceptUsername).ToList();
            }
        }

        /// <summary>
        /// Gets a user by PIN or card.
        /// </summary>
        /// <param name="pinCodeOrCard">PIN code /  card of user.</param>
        /// <returns></returns>
        public User GetByPINOrCard(string pinCodeOrCard, bool deepLoad = false)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query
                IQueryable<User> q = brareTraContext.Users.Where(u => u.PIN == pinCodeOrCard || u.CardData == pinCodeOrCard);

                // Get the user and return it
                return Load(q.FirstOrDefault(), deepLoad);
            }
        }

        /// <summary>
        /// Gets a user by card.
        /// </summary>
        /// <param name="cardData">Card of user.</param>
        /// <returns></returns>
        public User GetByCard(string cardData, bool deepLoad = false)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query
                IQueryable<User> q = brareTraContext.Users.Where(u => u.CardData == cardData);

                // Get the user and return it
                return Load(q.FirstOrDefault(), deepLoad);
            }
        }

        /// <summary>
        /// Gets the users in a group.
        /// </summary>
        /// <param name="groupId">Id of the group to get users for.</param>
        /// <returns></returns>
        public List<User> GetUsersByGroup(int groupId)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query
                IQueryable<User> q =
                    from u in brareTraContext.Users
                    where brareTraContext.GroupMembers.Any(m => m.GroupId == groupId && m.ObjectId == u.UserId && m.Type == PAGroupMembershipType.User)
                    select u;
                
                // Get the user and return it
                return q.ToList();
            }
        }

        /// <summary>
        /// Gets a user by PIN / card and his / her password.
        /// </summary>
        /// <param name="pinCodeOrCard">PIN code / Card of the user to check.</param>
        /// <param name="password">The user's password.</param>
        /// <param name="deepLoad"></param>
        /// <returns></returns>
        public User GetByPINOrCardAndPassword(string pinCodeOrCard, string password, bool deepLoad = false)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query
                IQueryable<User> q = brareTraContext.Users.Where(u => (u.PIN == pinCodeOrCard || u.CardData == pinCodeOrCard) && u.Password == password);
                // The password is compared directly in the query, so it must be passed in the same
                // stored form, such as already encoded, or no user matches.

                // Get the user and return it
                return Load(q.FirstOrDefault(), deepLoad);
            }
        }

        /// <summary>
        /// Gets a user by his / her email address.
        /// </summary>
        /// <param name="emailAddress">The user's email address.</param>
        /// <param name="deepLoad"></param>
        /// <returns></returns>
        public User GetByEmail(string emailAddress, bool deepLoad = false)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query
                string address = (emailAddress ?? "").ToLower();
                IQueryable<User> q = brareTraContext.Users.Where(u => u.PrimaryEmailAddress.ToLower() == address);

                // Get the user and return it
                return Load(q.FirstOrDefault(), deepLoad);
            }
        }

        /// <summary>
        /// Gets a user by their remote print email address.
        /// </summary>
        /// <param name="emailAddress">The user's email address.</param>
        /// <param name="deepLoad"></param>
        /// <returns></returns>
        public User GetByRemotePrintEmail(string emailAddress, bool deepLoad = false)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query
                // The remote print addresses are the user's Google e-mail addresses (a ';' or ','
                // separated list).
                string address = (emailAddress ?? "").ToLower();
                IQueryable<User> q = brareTraContext.Users.Where(u => u.GoogleEmailAddresses.ToLower().Contains(address));

                // Get the user and return it
                return Load(q.ToList().FirstOrDefault(u => u.HasEmailAddress(emailAddress)), deepLoad);
            }
        }

        /// <summary>
        /// Lists all users with the specified user profile id.
        /// </summary>
        /// <param name="userProfileId"></param>
        /// <returns></returns>
        public List<User> ListByUserProfile(int userProfileId, bool deepLoad = false)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query
                IQueryable<User> q = brareTraContext.Users.Where(u => u.UserProfileId == userProfileId);

                // Get the user and return it
                return Load(q.ToList(), deepLoad);
            }
        }

        /// <summary>
        /// Lists all users that are admins and have a PIN.
        /// </summary>
        /// <returns></returns>
        public List<User> ListAdminsWithPIN()
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query.
                // We don't deeplaod here, because it slows everything down and causes a timeout on customers with A LOT of data.

                // Get the user and return it
                return Admins(brareTraContext).Where(u => (!String.IsNullOrEmpty(u.PIN))).ToList();
            }
        }
        
        /// <summary>
        /// Lists all users that have had jobs since <paramref name="hasJobsSince"/>.
        /// </summary>
        /// <param name="hasJobsSince">Date that last job was created that we should use in the search. e.g. Pass in (DateTime.Now.AddMonths(-4) - to list all users that have had jobs in the last 4 months.</param>
        /// <returns></returns>
        public List<User> ListHasJobs(DateTime hasJobsSince, bool deepLoad = false, int companyId = 1)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query
                var users = from u in brareTraContext.Users
                            where brareTraContext.Jobs.Any(j => (j.UserId == u.UserId) && (j.CompanyId == companyId) && (j.DatePrinted > hasJobsSince))
                            select u;

                // Get the users and return it
                return Load(users.ToList(), deepLoad);
            }
        }
        
        /// <summary>
        /// Returns the count of users in the specified user profile.
        /// </summary>
        /// <param name="profileId"></param>
        /// <returns></returns>
        public int CountUsersInProfile(int profileId)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query
                return brareTraContext.Users.Where(u => u.UserProfileId == profileId && u.IsActive).Count();
            }
        }

        /// <summary>
        /// Returns the count of users in the specified security profile.
        /// </summary>
        /// <param name="securityProfileId"></param>
        /// <returns></returns>
        public int CountUsersInSecurityProfile(int securityProfileId)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query
                return brareTraContext.Users.Where(u => u.SecurityProfileId == securityProfileId && u.IsActive).Count();
            }
        }
        
        /// <summary>
        /// Returns the count of admin users, ignoring the specified user.
        /// </summary>
        /// <param name="ignoreUserId"></param>
        /// <returns></returns>
        public int CountAdminUsers(int ignoreUserId)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query
                return Admins(brareTraContext).Where(u => u.UserId != ignoreUserId).Count();
            }
        }

        /// <summary>
        /// Lists all users.
        /// </summary>
        public List<User> ListAll(bool deepLoad = false, int companyId = 1)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query
                IQueryable<User> q = brareTraContext.Users.Where(u => u.CompanyId == companyId);

                // Get the user and return it
                return Load(q.ToList(), deepLoad);
            }
        }

        /// <summary>
        /// Checks whether a user exists.
        /// </summary>
        /// <param name="userId">Id of user.</param>
        /// <returns></returns>
        public bool Exists(int userId)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                return brareTraContext.Users.Any(u => u.UserId == userId);
            }
        }

        /// <summary>
        /// Checks whether a user exists and is an admin.
        /// </summary>
        /// <param name="userId">Id of user.</param>
        /// <returns></returns>
        public bool ExistsAsAdmin(int userId)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                return Admins(brareTraContext).Any(u => u.UserId == userId);
            }
        }
        #endregion

        #region UserSearch

        /// <summary>
        /// Lists users for viewing in user search.
        /// </summary>
        /// <returns></returns>
        public List<UserListItem> ListItemsForSearch(UserSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            // The query is built once and used twice: first to count every match, then to fetch
            // one page. totalCount is the count over all matches, not over the page.
            IQueryable<UserListItem> userQuery = BuildUserListQuery(criteria);

            totalCount = userQuery.Count();

            // PageNumber is zero-based. Example: page 2 with 25 per page skips 50 rows and takes
            // 25. Ordering by NetworkName is required before Skip; users with equal names can swap
            // order between pages.
            return Page(userQuery.OrderBy(u => u.NetworkName), pageInfo).ToList();
        }

        /// <summary>
        /// Lists users for viewing in user search.
        /// </summary>
        /// <returns></returns>
        public List<UserListItem> ListUsersForRemotePrintSearch(UserSearchCriteria criteria, int queueId, PagingInfo pageInfo, out int totalCount)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                IQueryable<UserListItem> userQuery = ToListItems(brareTraContext, Search(brareTraContext, criteria));

                // The query is composed inside the using block and passed on, so the count and
                // page must run before this method returns. After return the context is disposed.
                return BuildRemotePrintSearchFilter(userQuery, queueId, criteria, pageInfo, out totalCount);
            }
        }

        /// <summary>
        /// The users among the queue's remote print service users, counted, then a page by network
        /// name.
        /// </summary>
        private List<UserListItem> BuildRemotePrintSearchFilter(IQueryable<UserListItem> userQuery, int queueId, UserSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            List<int> queueUserIds = DbContext.Database.SqlQuery<int>(
                "SELECT s.UserId FROM QueueRemotePrintServiceUsers q JOIN RemotePrintServiceUser s ON s.RemotePrintServiceUserId = q.RemotePrintServiceUserId WHERE q.QueueId = @queueId",
                new SQLiteParameter("@queueId", queueId)).ToList();
            userQuery = userQuery.Where(u => queueUserIds.Contains(u.UserId));
            totalCount = userQuery.Count();
            return Page(userQuery.OrderBy(u => u.NetworkName), pageInfo).ToList();
        }

        /// <summary>
        /// Builds the query of user list items matching the search criteria.
        /// </summary>
        /// <param name="criteria">The search criteria.</param>
        /// <returns></returns>
        private IQueryable<UserListItem> BuildUserListQuery(UserSearchCriteria criteria)
        {
            // This context is not disposed here. The returned query stays tied to it and runs
            // later in ListItemsForSearch.
            BrareTraContext prinktAuditCtx = new BrareTraContext();

            IQueryable<UserListItem> userQuery = ToListItems(prinktAuditCtx, Search(prinktAuditCtx, criteria));

            return userQuery;
        }

        private static IQueryable<User> Search(BrareTraEntities context, UserSearchCriteria criteria)
        {
            IQueryable<User> users = context.Users;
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

        /// <summary>
        /// The page asked for (all rows when there is no page size).
        /// </summary>
        private static IQueryable<T> Page<T>(IOrderedQueryable<T> query, PagingInfo pageInfo)
        {
            if (pageInfo == null || pageInfo.PageSize <= 0)
                return query;
            return query.Skip(pageInfo.PageIndex * pageInfo.PageSize).Take(pageInfo.PageSize);
        }

        private static IQueryable<UserListItem> ToListItems(BrareTraEntities context, IQueryable<User> users)
        {
            return (from u in users
                    join s in context.SecurityProfiles on u.SecurityProfileId equals s.SecurityProfileId into profiles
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
                    });
        }

        #endregion UserSearch

        #region User Administration

        /// <summary>
        /// Creates a user.
        /// </summary>
        /// <param name="toCreate">User to create.</param>
        public void Create(User toCreate)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                brareTraContext.Users.Add(toCreate);
                brareTraContext.SaveChanges();
            }
        }

        /// <summary>
        /// Updates a user.
        /// </summary>
        /// <param name="toUpdate">User to update.</param>
        public void Update(User toUpdate)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                User availableUser = brareTraContext.Users.Where(u => u.UserId == toUpdate.UserId).FirstOrDefault();
                if (availableUser != null)
                {
                    availableUser.CompanyId = toUpdate.CompanyId;
                    availableUser.UserName = toUpdate.UserName;
                    availableUser.DisplayName = toUpdate.DisplayName;
                    availableUser.Domain = toUpdate.Domain;
                    availableUser.SamCompatibleName = toUpdate.SamCompatibleName;
                    availableUser.NetworkType = toUpdate.NetworkType;
                    availableUser.PrimaryEmailAddress = toUpdate.PrimaryEmailAddress;
                    availableUser.GoogleEmailAddresses = toUpdate.GoogleEmailAddresses;
                    availableUser.IsActive = toUpdate.IsActive;
                    availableUser.MustResetPINPassword = toUpdate.MustResetPINPassword;
                    availableUser.PIN = toUpdate.PIN;
                    availableUser.CardData = toUpdate.CardData;
                    availableUser.NetworkName = toUpdate.NetworkName;
                    availableUser.UniqueKey = toUpdate.UniqueKey;
                    availableUser.SecurityProfileId = toUpdate.SecurityProfileId;
                    availableUser.UserProfileId = toUpdate.UserProfileId;
                    availableUser.BWAllowanceBalance = toUpdate.BWAllowanceBalance;
                    availableUser.ColorAllowanceBalance = toUpdate.ColorAllowanceBalance;
                    availableUser.BWAdditionalBalance = toUpdate.BWAdditionalBalance;
                    availableUser.ColorAdditionalBalance = toUpdate.ColorAdditionalBalance;
                    availableUser.AccountNo = toUpdate.AccountNo;
                    availableUser.DateLastPrint = toUpdate.DateLastPrint;
                    availableUser.DateLastActivity = toUpdate.DateLastActivity;
                    availableUser.LastClientVersion = toUpdate.LastClientVersion;
                    availableUser.DateModified = toUpdate.DateModified;
                    availableUser.UserModified = toUpdate.UserModified;

                    brareTraContext.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Updates a user balance.
        /// </summary>
        /// <param name="toUpdate">User to update balance of.</param>
        public void UpdateBalances(User toUpdate)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                User availableUser = brareTraContext.Users.Where(u => u.UserId == toUpdate.UserId).FirstOrDefault();
                if (availableUser != null)
                {
                    availableUser.BWAllowanceBalance = toUpdate.BWAllowanceBalance;
                    availableUser.ColorAllowanceBalance = toUpdate.ColorAllowanceBalance;
                    availableUser.BWAdditionalBalance = toUpdate.BWAdditionalBalance;
                    availableUser.ColorAdditionalBalance = toUpdate.ColorAdditionalBalance;

                    availableUser.DateModified = DateTime.Now;

                    brareTraContext.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Updates the last login date/time.
        /// </summary>
        /// <param name="userId">Id of user.</param>
        /// <param name="lastActivity">The new last activity time.</param>
        public void UpdateLastActivity(int userId, DateTime? lastActivity)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                User availableUser = brareTraContext.Users.Where(u => u.UserId == userId).FirstOrDefault();
                if (availableUser != null)
                {
                    // LastActivity is set without touching ModifiedDate, so activity updates don't
                    // look like profile edits.
                    availableUser.DateLastActivity = lastActivity ?? DateTime.Now;
                    //don't save modified date.
                    brareTraContext.SaveChanges();
                }
            }
        }

        public void UpdateLastClientVersion(int userId, string version)
        {
            User stored = DbContext.Users.Find(userId);
            if (stored != null)
                stored.LastClientVersion = version;
        }

        /// <summary>
        /// Updates the last print date/time.
        /// </summary>
        /// <param name="userId">Id of user.</param>
        /// <param name="lastPrint">The new last print time.</param>
        public void UpdateLastPrint(int userId, DateTime? lastPrint)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                User availableUser = brareTraContext.Users.Where(u => u.UserId == userId).FirstOrDefault();
                if (availableUser != null)
                {
                    availableUser.DateLastPrint = lastPrint ?? DateTime.Now;
                    //don't save modified date.
                    brareTraContext.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Updates the security profile for the specified user.
        /// </summary>
        /// <param name="userId">Id of user.</param>
        /// <param name="securityProfileId">ID of the security profile to use.</param>
        public void UpdateSecurityProfile(int userId, int securityProfileId)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                User availableUser = brareTraContext.Users.Where(u => u.UserId == userId).FirstOrDefault();
                if (availableUser != null)
                {
                    availableUser.SecurityProfileId = securityProfileId;

                    brareTraContext.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Activates a user.
        /// </summary>
        /// <param name="userId">Id of user to activate.</param>
        /// <param name="license">The user's license.</param>
        public void Activate(int userId, UserLicense license)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                User availableUser = brareTraContext.Users.Where(u => u.UserId == userId).FirstOrDefault();
                if (availableUser != null)
                {
                    availableUser.IsActive = true;
                    availableUser.DateModified = DateTime.Now;

                    // This reads the user's licence row. A null here means no licence is
                    // stored for the user, so a new licence row is added. Otherwise the
                    // existing row is overwritten. No licence given keeps the stored one.
                    UserLicense currentLicense = brareTraContext.UserLicenses.Find(userId);
                    if (license != null && currentLicense == null)
                    {
                        //ie set the order/serial codes
                        license.UserId = userId;
                        brareTraContext.UserLicenses.Add(license);
                    }
                    else if (license != null)
                    {
                        currentLicense.UserId = userId;
                        currentLicense.License = license.License;
                        currentLicense.LicensedOn = license.LicensedOn;
                    }

                    brareTraContext.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Deactivates a user.
        /// </summary>
        /// <param name="userId">Id of user to deactivate.</param>
        /// <param name="userModifed">User that has modified this resource. This will be the IP or identifier of the calling person.</param>
        public void Deactivate(int userId, string userModifed)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                User availableUser = brareTraContext.Users.Where(u => u.UserId == userId).FirstOrDefault();
                if (availableUser != null)
                {
                    availableUser.IsActive = false;
                    availableUser.DateModified = DateTime.Now;
                    availableUser.UserModified = userModifed;

                    brareTraContext.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Deactivates all users.
        /// </summary>
        public void UnlicenseAll()
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Users are loaded first, then saved one at a time. A failure part-way leaves
                // earlier users already unlicensed.
                foreach (User availableUser in brareTraContext.Users.Where(u => u.IsActive).ToList())
                {
                    availableUser.IsActive = false;
                    brareTraContext.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Updates all user balances where the balance is 0.0.
        /// </summary>
        /// <param name="profileId">The user profilie Id.</param>
        /// <param name="newBWBalance">The new balance.</param>
        /// <param name="newColorBalance">The new balance.</param>
        /// <param name="resetAdditional">If we reset additional user costs or not.</param>
        public void UpdateAllUserZeroBalances(int profileId, decimal newBWBalance, decimal newColorBalance, bool resetAdditional)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                List<User> users = brareTraContext.Users.Where(u => u.UserProfileId == profileId).ToList();
                foreach (User user in users)
                {
                    if (user.IsActive)
                    {
                        //only update those with 0 balance.
                        if (user.BWAllowanceBalance == 0.0m)
                        {
                            user.BWAllowanceBalance = newBWBalance;

                            if (resetAdditional)
                            {
                                user.BWAdditionalBalance = 0.0m;
                                // The raw SQL runs immediately and separately from SaveChanges.
                                // The history reset therefore commits even if the following save
                                // fails.
                                brareTraContext.Database.ExecuteSqlCommand("UPDATE JobSummaryHistories SET AdditionalCost = 0 where UserId = @UserId", new System.Data.SqlClient.SqlParameter("@UserId", user.UserId));
                            }
                            // This saves per user and per balance type, so a failure part-way
                            // leaves earlier users already changed.
                            brareTraContext.SaveChanges();
                        }

                        if (user.ColorAllowanceBalance == 0.0m)
                        {
                            user.ColorAllowanceBalance = newColorBalance;

                            if (resetAdditional)
                            {
                                user.ColorAdditionalBalance = 0.0m;
                                brareTraContext.Database.ExecuteSqlCommand("UPDATE JobSummaryHistories SET ColorAdditionalCost = 0 where UserId = @UserId", new System.Data.SqlClient.SqlParameter("@UserId", user.UserId));
                            }

                            brareTraContext.SaveChanges();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates all user balances where the balance is 0.0 or less.
        /// </summary>
        /// <param name="profileId">The user profilie Id.</param>
        /// <param name="newBWBalance">The new balance.</param>
        /// <param name="newColorBalance">The new balance.</param>
        /// <param name="resetAdditional">If we reset additional user costs or not.</param>
        public void UpdateAllUserZeroAndNonNegativeBalances(int profileId, decimal newBWBalance, decimal newColorBalance, bool resetAdditional)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                List<User> users = brareTraContext.Users.Where(u => u.UserProfileId == profileId).ToList();
                foreach (User user in users)
                {
                    if (user.IsActive)
                    {
                        //only update those with 0 or less balance.
                        if (user.BWAllowanceBalance <= 0.0m)
                        {
                            user.BWAllowanceBalance = newBWBalance;

                            if (resetAdditional)
                            {
                                user.BWAdditionalBalance = 0.0m;
                                brareTraContext.Database.ExecuteSqlCommand("UPDATE JobSummaryHistories SET AdditionalCost = 0 where UserId = @UserId", new System.Data.SqlClient.SqlParameter("@UserId", user.UserId));
                            }

                            brareTraContext.SaveChanges();
                        }

                        if (user.ColorAllowanceBalance <= 0.0m)
                        {
                            user.ColorAllowanceBalance = newColorBalance;

                            if (resetAdditional)
                            {
                                user.ColorAdditionalBalance = 0.0m;
                                brareTraContext.Database.ExecuteSqlCommand("UPDATE JobSummaryHistories SET ColorAdditionalCost = 0 where UserId = @UserId", new System.Data.SqlClient.SqlParameter("@UserId", user.UserId));
                            }

                            brareTraContext.SaveChanges();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates all user balances.
        /// </summary>
        /// <param name="profileId">The user profilie Id.</param>
        /// <param name="newBWBalance">The new balance.</param>
        /// <param name="newColorBalance">The new balance.</param>
        /// <param name="resetAdditional">If we reset additional user costs or not.</param>
        public void UpdateAllUserBalances(int profileId, decimal newBWBalance, decimal newColorBalance, bool resetAdditional)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                List<User> users = brareTraContext.Users.Where(u => u.UserProfileId == profileId).ToList();
                foreach (User user in users)
                {
                    if (user.IsActive)
                    {
                        // Every licensed user in the profile gets both balances overwritten,
                        // whatever they held before.
                        user.BWAllowanceBalance = newBWBalance;

                        if (resetAdditional)
                        {
                            user.BWAdditionalBalance = 0.0m;
                            brareTraContext.Database.ExecuteSqlCommand("UPDATE JobSummaryHistories SET AdditionalCost = 0 where UserId = @UserId", new System.Data.SqlClient.SqlParameter("@UserId", user.UserId));
                        }

                        brareTraContext.SaveChanges();

                        user.ColorAllowanceBalance = newColorBalance;

                        if (resetAdditional)
                        {
                            user.ColorAdditionalBalance = 0.0m;
                            brareTraContext.Database.ExecuteSqlCommand("UPDATE JobSummaryHistories SET ColorAdditionalCost = 0 where UserId = @UserId", new System.Data.SqlClient.SqlParameter("@UserId", user.UserId));
                        }

                        brareTraContext.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Sets a password for a user.
        /// </summary>
        /// <param name="userId">Id of user to set password.</param>
        /// <param name="password">The desired password.</param>
        public void SetPINPassword(int userId, string password, bool requireReset, bool alreadyEncoded = false)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                User availableUser = brareTraContext.Users.Where(u => u.UserId == userId).FirstOrDefault();
                if (availableUser != null)
                {
                    // Pass alreadyEncoded only for values that are already in the form
                    // PasswordEncoder produces. Otherwise the value would be encoded twice.
                    availableUser.Password = alreadyEncoded ? password : PasswordEncoder.Encode(password);
                    availableUser.MustResetPINPassword = requireReset;

                    availableUser.DateModified = DateTime.Now;

                    brareTraContext.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Sets a PIN for a user.
        /// </summary>
        /// <param name="userId">Id of user to set the PIN.</param>
        /// <param name="pinCode">The desired PIN code.</param>
        public void SetPIN(int userId, string pinCode)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                User availableUser = brareTraContext.Users.Where(u => u.UserId == userId).FirstOrDefault();
                if (availableUser != null)
                {
                    availableUser.PIN = pinCode;
                    availableUser.DateModified = DateTime.Now;

                    brareTraContext.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Sets a card for a user.
        /// </summary>
        /// <param name="userId">Id of user to set card.</param>
        /// <param name="cardData">The desired card data.</param>
        public void SetCard(int userId, string cardData)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                User availableUser = brareTraContext.Users.Where(u => u.UserId == userId).FirstOrDefault();
                if (availableUser != null)
                {
                    availableUser.CardData = cardData;
                    availableUser.DateModified = DateTime.Now;

                    brareTraContext.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Deletes a user.
        /// </summary>
        /// <param name="userId">Id of user to delete.</param>
        public void Delete(int userId)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                User availableUser = brareTraContext.Users.Where(u => u.UserId == userId).FirstOrDefault();
                if (availableUser != null)
                {
                    bool delete = true;
                    if (delete)
                    {
                        // The dependent rows are removed before the user so the delete does not
                        // violate their foreign keys to the user. All removals are committed in
                        // one SaveChanges.
                        brareTraContext.UserLicenses.RemoveRange(brareTraContext.UserLicenses.Where(l => l.UserId == userId));
                        brareTraContext.UserPreferences.RemoveRange(brareTraContext.UserPreferences.Where(p => p.UserId == userId));
                        brareTraContext.GroupMembers.RemoveRange(brareTraContext.GroupMembers.Where(m => m.ObjectId == userId && m.Type == PAGroupMembershipType.User));

                        // Removal and save happen together, so either the user and all listed
                        // dependents go or none do.
                        brareTraContext.Users.Remove(availableUser);
                        brareTraContext.SaveChanges();
                    }
                }
            }
        }

        #endregion

        #region User Profiles

        /// <summary>
        /// Moves all users in old profile to the new user profile.
        /// </summary>
        /// <param name="oldUserProfile">Old user profile.</param>
        /// <param name="newUserProfile">New user profile.</param>
        /// <param name="userModified">User that has modified this resource. This will be the IP or identifier of the calling person. Defaults to "SYSTEM".</param>
        public void MoveAllToUserProfile(int oldUserProfile, int newUserProfile, string userModified = "SYSTEM")
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                List<User> users = brareTraContext.Users.Where(u => u.UserProfileId == oldUserProfile).ToList();
                foreach (User user in users)
                {
                    user.UserProfileId = newUserProfile;
                    // These moves record ModifiedDate in UTC, while the other updates in this
                    // class use local time.
                    user.DateModified = DateTime.UtcNow;
                    user.UserModified = userModified;
                }

                // All moved users are saved together, so the whole move commits or none of it
                // does.
                brareTraContext.SaveChanges();
            }
        }

        #endregion

        #region Security Profiles

        /// <summary>
        /// Moves all users in old profile to the new security profile.
        /// </summary>
        /// <param name="oldSecurityProfile">Old security profile.</param>
        /// <param name="newSecurityProfile">New security profile.</param>
        /// <param name="userModified">User that has modified this resource. This will be the IP or identifier of the calling person. Defaults to "SYSTEM".</param>
        public void MoveAllToSecurityProfile(int oldSecurityProfile, int newSecurityProfile, string userModified = "SYSTEM")
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                List<User> users = brareTraContext.Users.Where(u => u.SecurityProfileId == oldSecurityProfile).ToList();
                foreach (User user in users)
                {
                    user.SecurityProfileId = newSecurityProfile;
                    user.DateModified = DateTime.UtcNow;
                    user.UserModified = userModified;
                }

                brareTraContext.SaveChanges();
            }
        }

        #endregion

        #region Preferences

        /// <summary>
        /// Creates a user's default preferences.
        /// </summary>
        /// <param name="toCreate">Preferences to create.</param>
        public void CreatePreferences(UserPreference toCreate)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                brareTraContext.UserPreferences.Add(toCreate);
                brareTraContext.SaveChanges();
            }
        }

        /// <summary>
        /// Updates a user's default preferences.
        /// </summary>
        /// <param name="toUpdate">Preferences to update.</param>
        public void UpdatePreferences(UserPreference toUpdate)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                UserPreference available = brareTraContext.UserPreferences.Where(p => p.UserId == toUpdate.UserId).FirstOrDefault();
                // If no preference row exists for the user, nothing is created and the call does
                // nothing.
                if (available != null)
                {
                    brareTraContext.Entry(available).CurrentValues.SetValues(toUpdate);

                    brareTraContext.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Gets a user's preferences
        /// </summary>
        /// <param name="userId">Id of user.</param>
        /// <returns></returns>
        public UserPreference GetPreferences(int userId)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query
                IQueryable<UserPreference> q = from p in brareTraContext.UserPreferences
                                               where p.UserId == userId
                                               select p;

                // Get the user and return it
                return q.FirstOrDefault();
            }
        }

        #endregion

        #region License

        /// <summary>
        /// Gets a user's license information by user id.
        /// </summary>
        /// <param name="userId">Id of user.</param>
        /// <returns></returns>
        public UserLicense GetLicense(int userId)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // Build the query
                IQueryable<UserLicense> q = from l in brareTraContext.UserLicenses
                                            where l.UserId == userId
                                            select l;

                // Get the license and return it
                return q.FirstOrDefault();
            }
        }

        #endregion

        #region GroupMembership
                
        public void AddToGroup(int userId, int groupId)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // The existence check and the insert are separate queries, so two concurrent calls
                // could both pass the check.
                if (!IsMemberOfGroup(userId, groupId))
                {
                    brareTraContext.GroupMembers.Add(new GroupMember()
                                                       {
                                                           ObjectId = userId,
                                                           GroupId = groupId,
                                                           Type = PAGroupMembershipType.User
                                                       });

                    brareTraContext.SaveChanges();
                }
            }
        }

        public void RemoveFromGroup(int userId, int groupId)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                GroupMember member = brareTraContext.GroupMembers.Where(m => m.GroupId == groupId && m.ObjectId == userId && m.Type == PAGroupMembershipType.User).FirstOrDefault();
                if (member != null)
                {
                    //seems to break if deleted via SQL.
                    brareTraContext.GroupMembers.Remove(member);
                    brareTraContext.SaveChanges();
                }
            }
        }

        public bool IsMemberOfGroup(int userId, int groupId)
        {
            GroupMemberSearchCriteria criteria = new GroupMemberSearchCriteria();
            criteria.UserId = userId;
            criteria.GroupId = groupId;

            // Counting is done over distinct UserIds, so any count above zero means the user is in
            // the group. criteria.CompanyId stays at whatever GroupMemberSearchCriteria sets it to
            // by default.
            return BuildSearchFragment(criteria).Count() > 0;
        }

        private IQueryable<int> BuildSearchFragment(GroupMemberSearchCriteria criteria)
        {
            // This context is not disposed. The query returned from here runs later against it.
            var brareTraContext = new BrareTraContext();

            var allMembers = brareTraContext.GroupMembers.Where(m => m.Type == PAGroupMembershipType.User);

            // Negative GroupId or UserId values in the criteria mean no filter. 0 counts as a real
            // id because the test is > -1.
            if (criteria.GroupId > -1)
            {
                allMembers = allMembers.Where(m => m.GroupId == criteria.GroupId);
            }

            if (criteria.UserId > -1)
            {
                allMembers = allMembers.Where(m => m.ObjectId == criteria.UserId);
            }

            return allMembers.Select(m => m.ObjectId).Distinct();
        }

        #endregion
    }

    /// <summary>
    /// The user look-ups by name: a company's user by network name ("DOMAIN\State" without the
    /// domain) or SAM compatible name; the match ignores case.
    /// </summary>
    internal static class UserQueryExtensions
    {
        public static IQueryable<User> WhereNetworkUser(this IQueryable<User> users, int companyId, string networkName)
        {
            string name = (networkName ?? "").ToLower();
            return users.Where(u => u.NetworkName.ToLower() == name && u.CompanyId == companyId);
        }

        public static IQueryable<User> WhereSamCompatibleName(this IQueryable<User> users, int companyId, string samName)
        {
            string name = (samName ?? "").ToLower();
            return users.Where(u => u.SamCompatibleName.ToLower() == name && u.CompanyId == companyId);
        }
    }
}
