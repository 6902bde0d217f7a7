using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Represents a user repository.
    /// </summary>
    internal partial class UserRepository : BaseRepository<User>, IUserRepository
    {
        #region Base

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
                // The related Group, UserLicense and GroupMembers are loaded only on request.
                // Without deepLoad those navigations must not be read after the context is
                // disposed.
                if (deepLoad)
                    q = q.Include(u => u.Group).Include(u => u.UserLicense).Include(u => u.GroupMembers);
                
                // Get the user and return it
                return q.FirstOrDefault();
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
                if (deepLoad) q = q.Include(u => u.Group).Include(u => u.UserLicense).Include(u => u.GroupMembers);

                // Get the user and return it
                return q.FirstOrDefault();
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

                if (deepLoad) q = q.Include(u => u.Group).Include(u => u.UserLicense).Include(u => u.GroupMembers);

                // Get the user and return it
                return q.FirstOrDefault();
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
                if (deepLoad) q = q.Include(u => u.Group).Include(u => u.UserLicense).Include(u => u.GroupMembers);

                // Get the user and return it
                return q.FirstOrDefault();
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
                if (deepLoad) q = q.Include(u => u.Group).Include(u => u.UserLicense).Include(u => u.GroupMembers);

                // Get the user and return it
                return q.FirstOrDefault();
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
                if (deepLoad) q = q.Include(u => u.Group).Include(u => u.UserLicense).Include(u => u.GroupMembers);

                // Get the user and return it
                return q.FirstOrDefault();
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
                if (deepLoad) q = q.Include(u => u.Group).Include(u => u.UserLicense).Include(u => u.GroupMembers);

                // Get the user and return it
                return q.FirstOrDefault();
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
                    where u.GroupId == groupId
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
                if (deepLoad) q = q.Include(u => u.Group).Include(u => u.UserLicense).Include(u => u.GroupMembers);

                // Get the user and return it
                return q.FirstOrDefault();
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
                IQueryable<User> q = brareTraContext.Users.Where(u => u.Email == emailAddress);
                if (deepLoad) q = q.Include(u => u.Group).Include(u => u.UserLicense).Include(u => u.GroupMembers);

                // Get the user and return it
                return q.FirstOrDefault();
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
                IQueryable<User> q = brareTraContext.Users.Where(u => u.RemotePrintEmail == emailAddress);
                if (deepLoad) q = q.Include(u => u.Group).Include(u => u.UserLicense).Include(u => u.GroupMembers);

                // Get the user and return it
                return q.FirstOrDefault();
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
                if (deepLoad) q = q.Include(u => u.Group).Include(u => u.UserLicense).Include(u => u.GroupMembers);

                // Get the user and return it
                return q.ToList();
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
                return brareTraContext.Users.Where(u => (u.IsAdmin) && (!String.IsNullOrEmpty(u.PIN))).ToList();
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
                            where brareTraContext.Jobs.Any(j => (j.UserId == u.UserId) && (j.CompanyId == companyId) && (j.CreatedDate > hasJobsSince))
                            select u;

                if (deepLoad) users = users.Include(u => u.Group).Include(u => u.UserLicense).Include(u => u.GroupMembers);

                // Get the users and return it
                return users.ToList();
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
                return brareTraContext.Users.Where(u => u.UserProfileId == profileId && u.IsLicensed).Count();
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
                return brareTraContext.Users.Where(u => u.SecurityProfileId == securityProfileId && u.IsLicensed).Count();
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
                return brareTraContext.Users.Where(u => u.UserId != ignoreUserId && u.IsAdmin).Count();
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
                if (deepLoad) q = q.Include(u => u.Group).Include(u => u.UserLicense).Include(u => u.GroupMembers);

                // Get the user and return it
                return q.ToList();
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
                return brareTraContext.Users.Any(u => u.UserId == userId && u.IsAdmin);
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
            return userQuery.OrderBy(u => u.NetworkName).Skip(pageInfo.PageNumber * pageInfo.RecordsPerPage).Take(pageInfo.RecordsPerPage).ToList();
        }
        
        /// <summary>
        /// Lists users for viewing in user search.
        /// </summary>
        /// <returns></returns>
        public List<UserListItem> ListUsersForRemotePrintSearch(UserSearchCriteria criteria, int queueId, PagingInfo pageInfo, out int totalCount)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // The left join to GroupMembers gives one row per group the user belongs to, plus
                // a row with null group values when there is none. The inner join to UserLicenses
                // drops users without a licence row.
                IQueryable<UserListItem> userQuery =
                    from u in BuildSearchFragment(brareTraContext.Users.Where(u => (u.CompanyId == criteria.CompanyId) && ((!u.IsForViewingOnly)) && (u.IsActive) && (u.NetworkName != null) && (u.NetworkName != "")))
                    join m in brareTraContext.GroupMembers.Include(m => m.Group).Where(m => m.CompanyId == criteria.CompanyId)
                        on u.UserId equals m.UserId into um
                    from temp in um.DefaultIfEmpty()
                    join l in brareTraContext.UserLicenses
                        on u.UserId equals l.UserId
                    select new
                    {
                        u.UserId,
                        FullName = u.FirstName + " " + u.LastName,
                        u.NetworkName,
                        u.RemotePrintEmail,
                        GroupId = (temp.GroupId == null ? 0 : temp.GroupId),
                        GroupName = (temp.Group.GroupName == null ? "" : temp.Group.GroupName),
                        u.CreatedDate,
                        u.ModifiedDate,
                        u.IsLicensed,
                        u.IsActive,
                        u.IsAdmin,
                        l.DeviceTypeLicensed

                    } into joinedUser
                    group joinedUser by joinedUser.UserId
                        into g
                        select new UserListItem
                        {
                            UserId = g.Key,
                            FullName = g.Select(u => u.FullName).FirstOrDefault(),
                            NetworkName = g.Select(u => u.NetworkName).FirstOrDefault(),
                            RemotePrintEmail = g.Select(u => u.RemotePrintEmail).FirstOrDefault(),
                            GroupId = g.Select(u => u.GroupId).FirstOrDefault(),
                            GroupName = g.Select(u => u.GroupName).FirstOrDefault(),
                            CreatedDate = g.Select(u => u.CreatedDate).FirstOrDefault(),
                            ModifiedDate = g.Select(u => u.ModifiedDate).FirstOrDefault(),
                            IsLicensed = g.Select(u => u.IsLicensed).FirstOrDefault(),
                            IsActive = g.Select(u => u.IsActive).FirstOrDefault(),
                            IsAdmin = g.Select(u => u.IsAdmin).FirstOrDefault(),
                            DeviceTypeLicensed = (DeviceType?)(g.Select(u => u.DeviceTypeLicensed).FirstOrDefault())
                        };

                // The query is composed inside the using block and passed on, so the count and
                // page must run before this method returns. After return the context is disposed.
                return BuildRemotePrintSearchFilter(userQuery, queueId, criteria, pageInfo, out totalCount);
            }
        }
        
        private IQueryable<User> BuildSearchFragment(IQueryable<User> users)
        {
            return this.UserSearchFragment(users);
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

            IQueryable<UserListItem> userQuery =
                from u in BuildSearchFragment(prinktAuditCtx.Users.Where(u => (u.CompanyId == criteria.CompanyId) && (u.IsForViewingOnly == criteria.IsViewOnly)))
                join m in prinktAuditCtx.GroupMembers.Include(m => m.Group).Where(m => m.CompanyId == criteria.CompanyId)
                    on u.UserId equals m.UserId into um
                from temp in um.DefaultIfEmpty()
                join l in prinktAuditCtx.UserLicenses
                    on u.UserId equals l.UserId
                select new
                {
                    u.UserId,
                    FullName = u.FirstName + " " + u.LastName,
                    u.NetworkName,
                    u.RemotePrintEmail,
                    GroupId = (temp.GroupId == null ? 0 : temp.GroupId),
                    GroupName = (temp.Group.GroupName == null ? "" : temp.Group.GroupName),
                    u.CreatedDate,
                    u.ModifiedDate,
                    u.IsLicensed,
                    u.IsActive,
                    u.IsAdmin,
                    l.DeviceTypeLicensed

                } into joinedUser
                group joinedUser by joinedUser.UserId
                    into g
                    select new UserListItem
                    {
                        UserId = g.Key,
                        FullName = g.Select(u => u.FullName).FirstOrDefault(),
                        NetworkName = g.Select(u => u.NetworkName).FirstOrDefault(),
                        RemotePrintEmail = g.Select(u => u.RemotePrintEmail).FirstOrDefault(),
                        GroupId = g.Select(u => u.GroupId).FirstOrDefault(),
                        GroupName = g.Select(u => u.GroupName).FirstOrDefault(),
                        CreatedDate = g.Select(u => u.CreatedDate).FirstOrDefault(),
                        ModifiedDate = g.Select(u => u.ModifiedDate).FirstOrDefault(),
                        IsLicensed = g.Select(u => u.IsLicensed).FirstOrDefault(),
                        IsActive = g.Select(u => u.IsActive).FirstOrDefault(),
                        IsAdmin = g.Select(u => u.IsAdmin).FirstOrDefault(),
                        DeviceTypeLicensed = (DeviceType?)(g.Select(u => u.DeviceTypeLicensed).FirstOrDefault())
                    };

            return userQuery;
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
                    availableUser.FirstName = toUpdate.FirstName;
                    availableUser.LastName = toUpdate.LastName;
                    availableUser.Email = toUpdate.Email;
                    availableUser.ExternalUser = toUpdate.ExternalUser;
                    availableUser.RemotePrintEmail = toUpdate.RemotePrintEmail;
                    availableUser.Password = toUpdate.Password;
                    availableUser.PIN = toUpdate.PIN;
                    availableUser.CardData = toUpdate.CardData;
                    availableUser.NetworkName = toUpdate.NetworkName;
                    availableUser.UniqueKey = toUpdate.UniqueKey;
                    availableUser.SecurityProfileId = toUpdate.SecurityProfileId;
                    availableUser.UserProfileId = toUpdate.UserProfileId;
                    availableUser.NotificationEmail = toUpdate.NotificationEmail;
                    availableUser.UserSendNotification = toUpdate.UserSendNotification;
                    availableUser.BillingCode = toUpdate.BillingCode;
                    availableUser.NotificationCC = toUpdate.NotificationCC;
                    availableUser.IsForViewingOnly = toUpdate.IsForViewingOnly;
                    availableUser.IsAdmin = toUpdate.IsAdmin;
                    availableUser.AllowExpiryOverride = toUpdate.AllowExpiryOverride;
                    availableUser.AllowIgnorePrintQuota = toUpdate.AllowIgnorePrintQuota;
                    availableUser.Description = toUpdate.Description;

                    // Only Update memberships if the user has been saves with the AddToGroups functions.
                    if (toUpdate.AddToGroups.Count > 0)
                    {
                        // Wipe all existing member ships which will in turn reset the balance
                        GroupDataService groupService = new GroupDataService();
                        // The clear runs through a separate service and is not part of this
                        // context's save. If a later step fails, the user may be left with some or
                        // none of the new groups.
                        groupService.ClearMembershipsForUser(toUpdate.UserId);

                        // Create the new groupMembership
                        foreach (int group in toUpdate.AddToGroups)
                        {
                            // A fresh calculator is created for each group. Each call adds the
                            // membership and adjusts the balance for that group.
                            BalanceCalculator balanceCalc = new BalanceCalculator(true, true);
                            balanceCalc.AddUserToGroup(toUpdate.UserId, group);
                        }
                    }

                    // Saved before the raw SQL runs so the SQL sees the copied fields. The
                    // membership rows are written by separate services, not this context. The SQL
                    // then sets the user's GroupId to the membership with the highest GroupDepth.
                    // Example: depths 0 and 2 give the depth-2 group. With no memberships the
                    // subquery returns nothing and GroupId becomes NULL.
                    brareTraContext.SaveChanges();
                    //SQL to reset last group...
                    brareTraContext.Database.ExecuteSqlCommand(
                        "Update [User] SET GroupId = (Select Top 1 GroupId from GroupMember where (UserId = @UserId) order by GroupDepth desc) where (UserId = @UserId)", new System.Data.SqlClient.SqlParameter("@UserId", toUpdate.UserId));

                    // The raw SQL runs outside change tracking, so this save has no pending entity
                    // changes of its own. It does not reload availableUser, which still holds the
                    // GroupId it had before the SQL ran.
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
                    availableUser.Balance = toUpdate.Balance;
                    availableUser.ColorBalance = toUpdate.ColorBalance;

                    availableUser.ModifiedDate = DateTime.Now;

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
                    availableUser.LastActivity = lastActivity;
                    //don't save modified date.
                    brareTraContext.SaveChanges();
                }
            }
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
                    availableUser.LastPrint = lastPrint;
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

                    // A positive profile id clears any pending cancel request. 0 or a negative id
                    // keeps the cancel fields as they were.
                    if (securityProfileId > 0)
                    {
                        //ie not pending.
                        availableUser.CancelRequest = null;
                        availableUser.CancelRequestProcessed = null;
                    }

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
                    availableUser.IsLicensed = true;
                    availableUser.ModifiedDate = DateTime.Now;

                    // This reads a navigation property on the tracked user. A null here means no
                    // licence is loaded for the user, so a new licence row is added. Otherwise the
                    // existing row is overwritten.
                    UserLicense currentLicense = availableUser.UserLicense;
                    if (currentLicense == null)
                    {
                        //ie set the order/serial codes
                        license.UserId = userId;
                        brareTraContext.UserLicenses.Add(license);
                    }
                    else
                    {
                        currentLicense.UserId = userId;
                        currentLicense.OrderCode = license.OrderCode;
                        currentLicense.SerialNumber = license.SerialNumber;
                        currentLicense.DeviceTypeLicensed = license.DeviceTypeLicensed;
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
                    availableUser.IsLicensed = false;
                    availableUser.ModifiedDate = DateTime.Now;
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
                foreach (User availableUser in brareTraContext.Users.Where(u => u.IsLicensed).ToList())
                {
                    availableUser.IsLicensed = false;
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
                    if (user.IsLicensed)
                    {
                        //only update those with 0 balance.
                        if (user.Balance == 0.0m)
                        {
                            user.Balance = newBWBalance;

                            if (resetAdditional)
                            {
                                user.AdditionalCost = 0.0m;
                                // The raw SQL runs immediately and separately from SaveChanges.
                                // The history reset therefore commits even if the following save
                                // fails.
                                brareTraContext.Database.ExecuteSqlCommand("UPDATE JobSummaryHistories SET AdditionalCost = 0 where UserId = @UserId", new System.Data.SqlClient.SqlParameter("@UserId", user.UserId));
                            }
                            // This saves per user and per balance type, so a failure part-way
                            // leaves earlier users already changed.
                            brareTraContext.SaveChanges();
                        }

                        if (user.ColorBalance == 0.0m)
                        {
                            user.ColorBalance = newColorBalance;

                            if (resetAdditional)
                            {
                                user.ColorAdditionalCost = 0.0m;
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
                    if (user.IsLicensed)
                    {
                        //only update those with 0 or less balance.
                        if (user.Balance <= 0.0m)
                        {
                            user.Balance = newBWBalance;

                            if (resetAdditional)
                            {
                                user.AdditionalCost = 0.0m;
                                brareTraContext.Database.ExecuteSqlCommand("UPDATE JobSummaryHistories SET AdditionalCost = 0 where UserId = @UserId", new System.Data.SqlClient.SqlParameter("@UserId", user.UserId));
                            }

                            brareTraContext.SaveChanges();
                        }

                        if (user.ColorBalance <= 0.0m)
                        {
                            user.ColorBalance = newColorBalance;

                            if (resetAdditional)
                            {
                                user.ColorAdditionalCost = 0.0m;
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
                    if (user.IsLicensed)
                    {
                        // Every licensed user in the profile gets both balances overwritten,
                        // whatever they held before.
                        user.Balance = newBWBalance;

                        if (resetAdditional)
                        {
                            user.AdditionalCost = 0.0m;
                            brareTraContext.Database.ExecuteSqlCommand("UPDATE JobSummaryHistories SET AdditionalCost = 0 where UserId = @UserId", new System.Data.SqlClient.SqlParameter("@UserId", user.UserId));
                        }

                        brareTraContext.SaveChanges();

                        user.ColorBalance = newColorBalance;

                        if (resetAdditional)
                        {
                            user.ColorAdditionalCost = 0.0m;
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
                    availableUser.ResetPassword = requireReset;

                    availableUser.ModifiedDate = DateTime.Now;
                    // Setting a password also clears any pending cancel request.
                    availableUser.CancelRequest = null;
                    availableUser.CancelRequestProcessed = null;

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
                    availableUser.ModifiedDate = DateTime.Now;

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
                    availableUser.ModifiedDate = DateTime.Now;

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
                    // A user with a JobSummary1Based record is never deleted, and the call returns
                    // silently. Only users without it have their dependent rows removed.
                    if (availableUser.JobSummary1Based != null)
                    {
                        delete = false;
                    }
                    if (delete)
                    {
                        // The dependent rows are removed before the user so the delete does not
                        // violate their foreign keys to the user. All removals are committed in
                        // one SaveChanges.
                        if (availableUser.PinEditRequests != null)
                            brareTraContext.PinEditRequests.RemoveRange(availableUser.PinEditRequests);
                        if (availableUser.PasswordEditRequests != null)
                            brareTraContext.PasswordEditRequests.RemoveRange(availableUser.PasswordEditRequests);
                        if (availableUser.EnquiryEvents != null)
                            brareTraContext.EnquiryEvents.RemoveRange(availableUser.EnquiryEvents);
                        if (availableUser.Feedbacks != null)
                            brareTraContext.FeedbackItems.RemoveRange(availableUser.Feedbacks);
                        if (availableUser.Signons != null)
                            brareTraContext.SignonLogs.RemoveRange(availableUser.Signons);
                        if (availableUser.DeviceUsages != null)
                            brareTraContext.DeviceUsages.RemoveRange(availableUser.DeviceUsages);
                        if (availableUser.Invoices != null)
                            brareTraContext.Invoices.RemoveRange(availableUser.Invoices);
                        if (availableUser.UserLicense != null)
                            brareTraContext.UserLicenses.Remove(availableUser.UserLicense);
                        if (availableUser.GroupMembers != null)
                            brareTraContext.GroupMembers.RemoveRange(availableUser.GroupMembers);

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
                    user.ModifiedDate = DateTime.UtcNow;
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
                    user.ModifiedDate = DateTime.UtcNow;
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
                    available.PrimaryPrinterId = toUpdate.PrimaryPrinterId;
                    available.PrinterPreferencesId = toUpdate.PrinterPreferencesId;

                    available.AllowColorPrinting = toUpdate.AllowColorPrinting;
                    available.DefaultToColoPrinting = toUpdate.DefaultToColoPrinting;

                    // UTC is used here, unlike the local time used for user records.
                    available.ModifiedDate = DateTime.UtcNow;
                    available.DefaultToDuplex = toUpdate.DefaultToDuplex;
                    available.IsDuplexCapable = toUpdate.IsDuplexCapable;

                    available.DefaultCopies = toUpdate.DefaultCopies;
                    available.MaxDefaultCopies = toUpdate.MaxDefaultCopies;
                    available.CanModifyCopies = toUpdate.CanModifyCopies;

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
                GroupMemberRepository memberMgr = new GroupMemberRepository();
                // The existence check and the insert are separate queries, so two concurrent calls
                // could both pass the check.
                if (!memberMgr.Exists(userId, groupId))
                {
                    // This reloads the user in its own context only to read CompanyId. An unknown
                    // userId gives null here, and reading CompanyId then throws.
                    User user = this.Get(userId);

                    brareTraContext.GroupMembers.Add(new GroupMember()
                                                       {
                                                           UserId = userId,
                                                           GroupId = groupId,
                                                           CompanyId = user.CompanyId
                                                       });

                    // The membership row is saved first so the raw SQL and the balance calculator
                    // run after it exists.
                    brareTraContext.SaveChanges();

                    //need to update group
                    brareTraContext.Database.ExecuteSqlCommand(
                        "Update [User] SET GroupId = @GroupId where GroupDepth = 0 And UserId = @UserId", new System.Data.SqlClient.SqlParameter("@GroupId", groupId), new System.Data.SqlClient.SqlParameter("@UserId", userId));

                    // The balance is recalculated only when a new membership was added. Calling
                    // this method again with an existing membership changes nothing.
                    BalanceCalculator balanceCalc = new BalanceCalculator(true, true);
                    balanceCalc.AddUserToGroup(userId, groupId);
                }
            }
        }

        public void RemoveFromGroup(int userId, int groupId)
        {
            using (BrareTraContext brareTraContext = new BrareTraContext())
            {
                // This runs before the membership row is removed and even when no membership
                // exists. GroupId becomes any other group the user belongs to, with no ordering,
                // or NULL if the user has no other group.
                brareTraContext.Database.ExecuteSqlCommand("Update [User] SET GroupId = (Select Top 1 GroupId from GroupMember where GroupId != @GroupId and UserId = @UserId) where UserId = @UserId", new System.Data.SqlClient.SqlParameter("@GroupId", groupId), new System.Data.SqlClient.SqlParameter("@UserId", userId));

                GroupMemberRepository memberMgr = new GroupMemberRepository();
                GroupMember member = memberMgr.Get(userId, groupId);
                if (member != null)
                {
                    BalanceCalculator balanceCalc = new BalanceCalculator(true, true);
                    // The balance adjustment runs while the membership row still exists. The row
                    // is removed afterwards through the context, following the existing note that
                    // deleting it in SQL breaks.
                    balanceCalc.RemoveUserFromGroup(userId, groupId);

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

            var allMembers = brareTraContext.GroupMembers.Where(m => m.CompanyId == criteria.CompanyId);

            // Negative GroupId or UserId values in the criteria mean no filter. 0 counts as a real
            // id because the test is > -1.
            if (criteria.GroupId > -1)
            {
                allMembers = allMembers.Where(m => m.GroupId == criteria.GroupId);
            }

            if (criteria.UserId > -1)
            {
                allMembers = allMembers.Where(m => m.UserId == criteria.UserId);
            }

            if (criteria.IncludeUtilisation)
            {
                GroupRepository group = new GroupRepository();
                // Group id 1 is taken as the root. Membership is then limited to that root's whole
                // hierarchy for the company.
                Group rootGroup = group.Get(1, isCoreClient: false);

                // The id list is materialised in memory, so Contains becomes an IN list in the
                // SQL.
                var adminsAndDescendantsIds = group.GetCompleteHierarchy(criteria.CompanyId, rootGroup, new List<int>()).Select(t => t.GroupId).ToList();

                var queryTest = allMembers.Where(m => adminsAndDescendantsIds.Contains(m.GroupId));
                //trim it down so only one result per userid.
                var queryTest2 = queryTest.Select(m => m.UserId);

                // Distinct is applied because a user in several matching groups would otherwise be
                // counted more than once.
                return queryTest2.Distinct();
            }
            else
            {
                var queryTest2 = allMembers.Select(m => m.UserId);
                return queryTest2.Distinct();
            }
        }

        #endregion
    }
}
