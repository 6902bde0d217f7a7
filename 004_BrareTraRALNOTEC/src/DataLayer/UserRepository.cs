/*
 * Looks up, lists, counts and changes user records through the Entity Framework context
 * PA7Context, and maintains each user's PIN, cards, group memberships, license fields and
 * balances. Every public method opens its own context in a using block and disposes it before
 * returning, so no state is shared between calls and any order of calls is valid. Read methods
 * mostly use AsNoTracking, so the entities they return are detached, and a later change goes back
 * through Update, which attaches the object again. Search and paging methods build one composable
 * query, apply the shared criteria filter, count it, page it and then project it to UserListItem
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using System.Data.Entity;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Repository for User entities; each method works inside its own short-lived PA7Context, so
    /// nothing returned stays tracked or tied to a context.
    /// </summary>
    internal class UserRepository : BaseRepository<User>, IUserRepository
    {
        public User Get(int userId, bool deepLoad = false)
        {
            // Unlike the key-based lookups below, this id lookup has no expiry, disabled-feature
            // or company filter, so it also returns expired or disabled users.
            using (var context = new PA7Context())
            {
                return context.Users
                    .AsNoTracking()
                    .Where(u => u.Id == userId)
                    .Consolodate(deepLoad)
                    .FirstOrDefault();
            }
        }

        public User Get(string uniqueKey, bool deepLoad = false, int companyId = 1)
        {
            // The network name is tried first within the company scope; only when that yields null
            // is the key matched as a PIN or card, and that fallback ignores companyId.
            return this.GetByNetworkName(uniqueKey, deepLoad, companyId) ?? this.GetByPINOrCard(uniqueKey, deepLoad);
        }

        public User GetByNetworkName(string networkName, bool deepLoad = false, int companyId = 1)
        {
            using (var context = new PA7Context())
            {
                // A user qualifies only if at least one of copiers, scanning or faxing is still
                // enabled, the account is not expired, and CompanyId lies from 1 to 2500; with
                // companyId 7, users in company 1 or company 7 match.
                return context.Users
                    .AsNoTracking()
                    .Where(u => u.NetworkName == networkName)
                    .Where(u => (u.CopiersDisabled == false || u.ScanningDisabled == false || u.FaxingDisabled == false) && u.Expired == false && u.CompanyId >= 1 && u.CompanyId <= 2500)
                    .Where(u => u.CompanyId == 1 || u.CompanyId == companyId)
                    .OrderBy(u => u.Company.Name)    // prefer user from another company if found
                    .ThenBy(u => u.Id)               // lowest ID is basic account
                    .Consolodate(deepLoad)
                    .FirstOrDefault();
            }
        }

        public User GetBySamCompatibleName(string samName, bool deepLoad = false, int companyId = 1)
        {
            using (var context = new PA7Context())
            {
                // Uses the same eligibility and company rules as GetByNetworkName, but matches the
                // SAM-compatible name stored on the AlternateIDs record.
                return context.Users
                    .AsNoTracking()
                    .Where(u => u.AlternateIDs.SAMCompatibleName == samName)
                    .Where(u => (u.CopiersDisabled == false || u.ScanningDisabled == false || u.FaxingDisabled == false) && u.Expired == false && u.CompanyId >= 1 && u.CompanyId <= 2500)
                    .Where(u => u.CompanyId == 1 || u.CompanyId == companyId)
                    .OrderBy(u => u.Company.Name)    // prefer user from another company if found
                    .ThenBy(u => u.Id)               // lowest ID is basic account
                    .Consolodate(deepLoad)
                    .FirstOrDefault();
            }
        }

        public User GetByPIN(string pinCode, bool deepLoad = false)
        {
            using (var context = new PA7Context())
            {
                // Matches only the PIN code and has no company restriction beyond the 1 to 2500
                // range, so the first qualifying user in any company is returned.
                return context.Users
                    .AsNoTracking()
                    .Where(u => u.PINs.PINCode == pinCode)
                    .Where(u => (u.CopiersDisabled == false || u.ScanningDisabled == false || u.FaxingDisabled == false) && u.Expired == false && u.CompanyId >= 1 && u.CompanyId <= 2500)
                    .Consolodate(deepLoad)
                    .FirstOrDefault();
            }
        }

        public User GetByPINOrCard(string pinCodeOrCard, bool deepLoad = false)
        {
            using (var context = new PA7Context())
            {
                // One key is compared against both the PIN code and every card attached to the
                // user's PIN record, so a value that is a PIN for one user and card data for
                // another matches both, and FirstOrDefault picks one with no explicit order.
                return context.Users
                    .AsNoTracking()
                    .Where(u => u.PINs.PINCode == pinCodeOrCard || u.PINs.Cards.Any(c => c.CardData == pinCodeOrCard))
                    .Where(u => (u.CopiersDisabled == false || u.ScanningDisabled == false || u.FaxingDisabled == false) && u.Expired == false && u.CompanyId >= 1 && u.CompanyId <= 2500)
                    .Consolodate(deepLoad)
                    .FirstOrDefault();
            }
        }

        public User GetByCard(string cardData, bool deepLoad = false)
        {
            using (var context = new PA7Context())
            {
                // A user matches if any one of the cards under their PIN record carries exactly
                // this card data.
                return context.Users
                    .AsNoTracking()
                    .Where(u => u.PINs.Cards.Any(c => c.CardData == cardData))
                    .Where(u => (u.CopiersDisabled == false || u.ScanningDisabled == false || u.FaxingDisabled == false) && u.Expired == false && u.CompanyId >= 1 && u.CompanyId <= 2500)
                    .Consolodate(deepLoad)
                    .FirstOrDefault();
            }
        }

        public List<User> GetUsersByGroup(int groupId)
        {
            using (var context = new PA7Context())
            {
                // The let clause collects each user's group ids, so the query keeps users with a
                // membership row for groupId; no activity or company filter is applied and
                // deepLoad is not offered.
                var users = from u in context.Users
                    let _groupIds = from ug in u.UserGroups select ug.GroupId
                    where _groupIds.Contains(groupId)
                    select u;
                return users
                    .AsNoTracking()
                    .ToList();
            }
        }

        public User GetByPINOrCardAndPassword(string pinCodeOrCard, string password, bool deepLoad = false)
        {
            using (var context = new PA7Context())
            {
                // Both conditions must hold: the key matches the PIN code or a card, and the
                // stored PIN password equals the password argument exactly as passed.
                return context.Users
                    .AsNoTracking()
                    .Where(u => u.PINs.PINCode == pinCodeOrCard || u.PINs.Cards.Any(c => c.CardData == pinCodeOrCard))
                    .Where(u => u.PINs.Password == password)
                    .Where(u => (u.CopiersDisabled == false || u.ScanningDisabled == false || u.FaxingDisabled == false) && u.Expired == false && u.CompanyId >= 1 && u.CompanyId <= 2500)
                    .Consolodate(deepLoad)
                    .FirstOrDefault();
            }
        }

        public User GetByEmail(string emailAddress, bool deepLoad = false)
        {
            using (var context = new PA7Context())
            {
                // Matches only the primary EmailAddress column and applies the usual eligibility
                // filter.
                return context.Users
                    .AsNoTracking()
                    .Where(u => u.EmailAddress == emailAddress)
                    .Where(u => (u.CopiersDisabled == false || u.ScanningDisabled == false || u.FaxingDisabled == false) && u.Expired == false && u.CompanyId >= 1 && u.CompanyId <= 2500)
                    .Consolodate(deepLoad)
                    .FirstOrDefault();
            }
        }

        public User GetByRemotePrintEmail(string emailAddress, bool deepLoad = false)
        {
            using (var context = new PA7Context())
            {
                // Only RemotePrintEmail1 on the AlternateIDs record is compared.
                return context.Users
                    .AsNoTracking()
                    .Where(u => (u.AlternateIDs.RemotePrintEmail1 == emailAddress))
                    .Where(u => (u.CopiersDisabled == false || u.ScanningDisabled == false || u.FaxingDisabled == false) && u.Expired == false && u.CompanyId >= 1 && u.CompanyId <= 2500)
                    .Consolodate(deepLoad)
                    .FirstOrDefault();
            }
        }

        public List<User> ListByUserProfile(int userProfileId, bool deepLoad = false)
        {
            using (var context = new PA7Context())
            {
                // Returns every user in the profile whatever their expiry or disabled flags.
                return context.Users
                    .AsNoTracking()
                    .Where(u => u.UserProfileId == userProfileId)
                    .Consolodate(deepLoad)
                    .ToList();
            }
        }

        public List<User> ListAdminsWithPIN()
        {
            using (var context = new PA7Context())
            {
                // Both null and empty PIN codes are excluded; license status is not checked here.
                return context.Users
                    .AsNoTracking()
                    .Where(u => u.SecurityProfile.IsAdmin && u.PINs.PINCode != null && u.PINs.PINCode != "")
                    .ToList();
            }
        }

        public List<User> ListHasJobs(DateTime hasJobsSince, bool deepLoad = false, int companyId = 1)
        {
            using (var context = new PA7Context())
            {
                // This query is not run on its own; it is composed into the Contains below, so the
                // user lookup and the job subquery go to the database as one statement.
                var jobs = from j in context.Jobs
                           where j.PerformedTimestamp >= hasJobsSince
                           select j;

                // Keeps users who own at least one job performed at or after hasJobsSince, within
                // company 1 plus the given company.
                return context.Users
                    .AsNoTracking()
                    .Where(u => jobs.Select(j => j.OwningUserId).Contains(u.Id))
                    .Where(u => u.CompanyId == 1 || u.CompanyId == companyId)
                    .Consolodate(deepLoad)
                    .ToList();
            }
        }

        public int CountUsersInProfile(int profileId)
        {
            using (var context = new PA7Context())
            {
                // Count runs in the database and materializes no entities, so tracking options
                // make no difference here.
                return context.Users
                    .Where(u => u.UserProfileId == profileId)
                    .Count();
            }
        }

        public int CountUsersInSecurityProfile(int securityProfileId)
        {
            using (var context = new PA7Context())
            {
                return context.Users
                    .Where(u => u.SecurityProfileId == securityProfileId)
                    .Count();
            }
        }

        public int CountAdminUsers(int ignoreUserId)
        {
            using (var context = new PA7Context())
            {
                // Counts every admin except ignoreUserId, including unlicensed admins and admins
                // without a PIN, which is a wider set than the guard in Update checks.
                return context.Users
                    .Where(u => u.Id != ignoreUserId && u.SecurityProfile.IsAdmin == true)
                    .Count();
            }
        }

        public List<User> ListAll(bool deepLoad = false, int companyId = 1)
        {
            using (var context = new PA7Context())
            {
                // Company 1 is always included; with the default companyId of 1 the result is just
                // company 1.
                return context.Users
                    .AsNoTracking()
                    .Where(u => u.CompanyId == 1 || u.CompanyId == companyId)
                    .Consolodate(deepLoad)
                    .ToList();
            }
        }

        public List<UserListItem> ListItemsForSearch(UserSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            using (var context = new PA7Context())
            {
                // Starts from the full user set and narrows it step by step before any row is
                // read.
                IQueryable<User> users = context.Users;

                users = this.filterResults(users, criteria);

                #region Update paging

                // The total is taken after filtering but before paging, so totalCount reports all
                // matches, not just one page.
                var totalRecordCount = users.Count();

                // ResetPagingInfo receives the total first, because SkipCount and RecordsPerPage
                // are read from pageInfo only after this call.
                this.ResetPagingInfo(pageInfo, totalRecordCount);

                // Entity Framework requires an ordering before Skip, and ordering by PIN code,
                // then last and first name, keeps pages stable between requests.
                users = from u in users
                        orderby u.PINs.PINCode, u.LastName, u.FirstName
                        select u;

                users = users.Skip(pageInfo.SkipCount).Take(pageInfo.RecordsPerPage);

                totalCount = totalRecordCount;

                #endregion

                // The projection runs in the database, so only the listed columns and the names of
                // the two related profiles are fetched per user.
                return users
                    .Select(u => new UserListItem
                    {
                        UserId = u.Id,
                        Active = u.LicenseStatus == BrareTra.RALNOTEC.Models.Enumerations.LicenseStatus.Licensed,
                        BWBalance = u.BWBalance,
                        ColorBalance = u.ColorBalance,
                        FullName = u.LastName + ", " + u.FirstName,
                        PIN = u.PINs.PINCode,
                        LastActivity = u.PINs.LastActivity,
                        LastPrint = u.PINs.LastPrint,
                        SecurityProfile = u.SecurityProfile.Name,
                        UserProfile = u.UserProfile.Name
                    })
                    .AsNoTracking()
                    .ToList();
            }
        }

        public List<UserListItem> ListUsersForRemotePrintSearch(UserSearchCriteria criteria, int queueId, PagingInfo pageInfo, out int totalCount)
        {
            using (var context = new PA7Context())
            {
                // Follows the same filter, count, order and page steps as ListItemsForSearch, with
                // an extra restriction to users who have waiting remote print objects.
                IQueryable<User> users = context.Users;

                #region Filter results

                users = this.filterResults(users, criteria);

                #endregion

                #region Get totals

                // Each user is paired with a count of their unpurged remote print objects in
                // queueId, or in any queue when queueId is 0 or less; the Where then drops users
                // whose count is zero.
                users = (from u in users
                        select new
                        {
                            user = u,
                            RemotePrintCount = (from r in context.RemotePrintObjects
                                                where r.PurgeDate == null && r.OwningUserId == u.Id && (r.QueueId == queueId || queueId <= 0)
                                                select r).Count(),
                            OldestRemotePrintDate = (from r in context.RemotePrintObjects
                                                     where r.PurgeDate == null && r.OwningUserId == u.Id && (r.QueueId == queueId || queueId <= 0)
                                                     orderby r.ArrivalDate
                                                     select r.ArrivalDate).FirstOrDefault()
                        }

                        ).Where(o => o.RemotePrintCount > 0).Select(u => u.user);

                #endregion

                #region Update paging

                // Counted after the remote-print restriction, so the total only covers users with
                // at least one waiting object.
                var totalRecordCount = users.Count();
                this.ResetPagingInfo(pageInfo, totalRecordCount);
                // Sorting is done by orderResults from pageInfo and must come before Skip and Take
                // so each page is a stable slice.
                users = this.orderResults(users, pageInfo);
                users = users.Skip(pageInfo.SkipCount).Take(pageInfo.RecordsPerPage);

                totalCount = totalRecordCount;

                #endregion

                #region

                // Runs the per-user subqueries again for the page only and wraps each row in a
                // UserListItem.
                var results = (from u in users
                        select new
                        {
                            user = u,
                            RemotePrintCount = (from r in context.RemotePrintObjects where r.PurgeDate == null && r.OwningUserId == u.Id && (r.QueueId == queueId || queueId <= 0) select r).Count(),
                            OldestRemotePrintDate = (from r in context.RemotePrintObjects where r.PurgeDate == null && r.OwningUserId == u.Id && (r.QueueId == queueId || queueId <= 0) orderby r.ArrivalDate select r.ArrivalDate).FirstOrDefault()
                        })
                        .Select(o => new
                        {
                            user = new UserListItem
                            {
                                UserId = o.user.Id,
                                Active = o.user.LicenseStatus == BrareTra.RALNOTEC.Models.Enumerations.LicenseStatus.Licensed,
                                BWBalance = o.user.BWBalance,
                                ColorBalance = o.user.ColorBalance,
                                FullName = o.user.LastName + ", " + o.user.FirstName,
                                PIN = o.user.PINs.PINCode,
                                LastActivity = o.user.PINs.LastActivity,
                                LastPrint = o.user.PINs.LastPrint,
                                SecurityProfile = o.user.SecurityProfile.Name,
                                UserProfile = o.user.UserProfile.Name
                            },
                            RemotePrintCount = o.RemotePrintCount,
                            OldestRemotePrintDate = (DateTime?)o.OldestRemotePrintDate,
                        });
                // The database query runs at the first ToList; the second Select runs in memory
                // and keeps only the UserListItem part of each row.
                return results.AsNoTracking().ToList().Select(o => o.user).ToList();

                #endregion
            }
        }

        public void Create(User toCreate)
        {
            using (var context = new PA7Context())
            {
                // Setting the state to Added attaches the detached user, so SaveChanges inserts
                // it.
                context.Entry(toCreate).State = System.Data.Entity.EntityState.Added;

                context.SaveChanges();
            }
        }

        public void Update(User toUpdate)
        {
            using (var context = new PA7Context())
            {
                // The stored copy is read without tracking, so attaching toUpdate as Modified
                // below does not clash with a tracked entity that has the same key.
                var existingUser = context.Users.Where(o => o.Id == toUpdate.Id)
                    .Include(c => c.SecurityProfile)
                    .AsNoTracking()
                    .FirstOrDefault();
                
                // Removing admin rights is refused when no other licensed admin with a non-empty
                // PIN remains; with licensed admin A holding PIN 1234, demoting admin B passes,
                // while demoting A when B is unlicensed throws. toUpdate.SecurityProfile must be
                // populated, because its IsAdmin is read.
                if ((existingUser.SecurityProfile.IsAdmin && !toUpdate.SecurityProfile.IsAdmin)
                && context.Users.Where(o => o.SecurityProfile.IsAdmin && o.Id != toUpdate.Id && o.LicenseStatus == BrareTra.RALNOTEC.Models.Enumerations.LicenseStatus.Licensed && o.PINs.PINCode != null && o.PINs.PINCode != "").Count() <= 0)
                    throw new Exception("Cannot change system admin profile. This is the last licensed user in the system with an administrator profile and a PIN code.");

                // Marking the whole entity as Modified writes every scalar column from toUpdate,
                // so fields left at default values overwrite the stored ones.
                context.Entry(toUpdate).State = System.Data.Entity.EntityState.Modified;

                context.SaveChanges();
            }
        }
        
        public void UpdateBalances(User toUpdate)
        {
            using (var context = new PA7Context())
            {
                // This entity is tracked, so only properties that actually change are written on
                // save.
                User existingUser = context.Users.Where(o => o.Id == toUpdate.Id).FirstOrDefault();

                // Only the two balances are copied from toUpdate; every other field of the
                // argument is ignored.
                existingUser.ColorBalance = toUpdate.ColorBalance;
                existingUser.BWBalance = toUpdate.BWBalance;
                
                context.SaveChanges();
            }
        }

        public void UpdateLastActivity(int userId, DateTime? lastActivity)
        {
            using (var context = new PA7Context())
            {
                // A tracked load followed by one property change produces an update of just that
                // PIN field.
                User existingUser = context.Users.Where(o => o.Id == userId).FirstOrDefault();

                existingUser.PINs.LastActivity = lastActivity;

                context.SaveChanges();
            }
        }

        public void UpdateLastPrint(int userId, DateTime? lastPrint)
        {
            using (var context = new PA7Context())
            {
                User existingUser = context.Users.Where(o => o.Id == userId).FirstOrDefault();

                existingUser.PINs.LastPrint = lastPrint;

                context.SaveChanges();
            }
        }

        public void UpdateSecurityProfile(int userId, int securityProfileId)
        {
            using (var context = new PA7Context())
            {
                // The entity is tracked, and the explicit Modified state below marks all its
                // columns for writing, not just SecurityProfileId.
                User existingUser = context.Users.Where(o => o.Id == userId).FirstOrDefault();

                existingUser.SecurityProfileId = securityProfileId;
                context.Entry(existingUser).State = System.Data.Entity.EntityState.Modified;

                context.SaveChanges();
            }
        }

        public void Activate(int userId, UserLicense license)
        {
            using (var context = new PA7Context())
            {
                // Activation copies type, count and expiration from the license object and sets
                // the status to Licensed.
                User existingUser = context.Users.Where(o => o.Id == userId).FirstOrDefault();

                existingUser.LicenseStatus = BrareTra.RALNOTEC.Models.Enumerations.LicenseStatus.Licensed;
                existingUser.LicenseType = license.LicenseType;
                existingUser.LicenseCount = license.Count;
                existingUser.LicenseExpiration = license.Expiration;

                context.SaveChanges();
            }
        }

        public void Deactivate(int userId, string userModifed)
        {
            using (var context = new PA7Context())
            {
                // Deactivation clears the expiration and records who made the change, but leaves
                // LicenseType and LicenseCount in place.
                User existingUser = context.Users.Where(o => o.Id == userId).FirstOrDefault();

                existingUser.LicenseStatus = BrareTra.RALNOTEC.Models.Enumerations.LicenseStatus.UnLicensed;
                existingUser.LicenseExpiration = null;
                existingUser.UserModified = userModifed;

                context.SaveChanges();
            }
        }

        public void UnlicenseAll()
        {
            using (var context = new PA7Context())
            {
                // The status is a const enum value, assigned to each licensed user in the loop.
                const BrareTra.RALNOTEC.Models.Enumerations.LicenseStatus status = BrareTra.RALNOTEC.Models.Enumerations.LicenseStatus.UnLicensed;

                // Only currently licensed users are loaded and changed; everyone else is left as
                // they are.
                var actives = context.Users.Where(u => u.LicenseStatus == BrareTra.RALNOTEC.Models.Enumerations.LicenseStatus.Licensed);
                foreach (var user in actives)
                {
                    user.LicenseStatus = status;
                    user.LicenseExpiration = null;
                    user.UserModified = "SYSTEM";
                }

                // All users are changed in memory first and then saved in one SaveChanges call.
                context.SaveChanges();
            }
        }


        public void UpdateAllUserZeroBalances(int profileId, decimal newBWBalance, decimal newColorBalance, bool resetAdditional)
        {
            using (var context = new PA7Context())
            {
                // Only users in the profile whose BW and color balances are both exactly zero are
                // selected.
                var users = context.Users.Where(u => u.UserProfileId == profileId)
                                         .Where(u => u.BWBalance == 0 && u.ColorBalance == 0);
                // The helper is built over the same context, so its work on each user shares the
                // one SaveChanges below.
                BalanceHelper helper = new BalanceHelper(context);

                foreach (User user in users)
                {
                    // A value of zero is applied only when resetAdditional is set; with newBW 0,
                    // newColor 5 and resetAdditional false, BW stays 0 and color becomes 5.
                    if (newBWBalance > 0 || resetAdditional == true)
                    {
                        user.BWBalance = newBWBalance;
                        helper.AdjustUserBalance(user, BrareTra.RALNOTEC.Models.Account.BW);
                    }
                    if (newColorBalance > 0 || resetAdditional == true)
                    {
                        // Resetting the color balance also clears ColorAdjustment before the
                        // helper runs for the Color account.
                        user.ColorBalance = newColorBalance;
                        user.ColorAdjustment = 0;
                        helper.AdjustUserBalance(user, BrareTra.RALNOTEC.Models.Account.Color);
                    }
                }

                context.SaveChanges();
            }
        }

        public void UpdateAllUserZeroAndNonNegativeBalances(int profileId, decimal newBWBalance, decimal newColorBalance, bool resetAdditional)
        {
            using (var context = new PA7Context())
            {
                // Selects users whose BW and color balances are both zero or below.
                var users = context.Users.Where(u => u.UserProfileId == profileId)
                                         .Where(u => u.BWBalance <= 0 && u.ColorBalance <= 0);
                BalanceHelper helper = new BalanceHelper(context);

                foreach (User user in users)
                {
                    // When resetAdditional is false the parameters are overwritten with the user's
                    // own balances, so a user at -3 and 0 keeps -3 and 0, and the values passed in
                    // are not used for any later user either.
                    if (resetAdditional == false)
                    {
                        newBWBalance = user.BWBalance;
                        newColorBalance = user.ColorBalance;
                    }
                    // Each balance is assigned and then passed to the helper for its account, BW
                    // first and then Color.
                    user.BWBalance = newBWBalance;
                    helper.AdjustUserBalance(user, BrareTra.RALNOTEC.Models.Account.BW);
                    user.ColorBalance = newColorBalance;
                    helper.AdjustUserBalance(user, BrareTra.RALNOTEC.Models.Account.Color);
                }

                context.SaveChanges();
            }
        }

        public void UpdateAllUserBalances(int profileId, decimal newBWBalance, decimal newColorBalance, bool resetAdditional)
        {
            using (var context = new PA7Context())
            {
                // Every user in the profile is selected, whatever their current balances.
                var users = context.Users.Where(u => u.UserProfileId == profileId);
                BalanceHelper helper = new BalanceHelper(context);

                foreach (User user in users)
                {
                    // Same rule as the method above: without resetAdditional each user keeps their
                    // current balances, and the incoming values are replaced from the first user
                    // onward.
                    if (resetAdditional == false)
                    {
                        newBWBalance = user.BWBalance;
                        newColorBalance = user.ColorBalance;
                    }
                    user.BWBalance = newBWBalance;
                    helper.AdjustUserBalance(user, BrareTra.RALNOTEC.Models.Account.BW);
                    user.ColorBalance = newColorBalance;
                    helper.AdjustUserBalance(user, BrareTra.RALNOTEC.Models.Account.Color);
                }

                context.SaveChanges();
            }
        }

        public void SetPINPassword(int userId, string password, bool requireReset, bool alreadyEncoded = false)
        {
            using (var context = new PA7Context())
            {
                User existingUser = context.Users.Where(o => o.Id == userId).FirstOrDefault();

                // With alreadyEncoded the value is stored unchanged; otherwise it first goes
                // through BrareTra.Security.HashPassword.
                if (alreadyEncoded)
                    existingUser.PINs.Password = password;
                else
                    existingUser.PINs.Password = BrareTra.Security.HashPassword(password);

                context.SaveChanges();
            }
        }

        public void SetPIN(int userId, string pinCode)
        {
            using (var context = new PA7Context())
            {
                User usertoUpdate = context.Users.Where(o => o.Id == userId).FirstOrDefault();

                // user might not have a PIN object yet. They could have only had a badge so far, so we create one if so.
                if (usertoUpdate.PINs == null)
                {
                    // The new PIN record is linked to the user and saved at once, so it exists as
                    // a row before its state is set to Modified below; marking a still-Added
                    // entity as Modified would turn its insert into an update of a row that does
                    // not exist.
                    usertoUpdate.PINs = context.PINs.Add(new PIN() { PINCode = pinCode });
                    context.SaveChanges();
                }

                // Runs for both new and existing PIN records; for a new one it writes the same
                // code again.
                usertoUpdate.PINs.PINCode = pinCode;
                context.Entry(usertoUpdate.PINs).State = System.Data.Entity.EntityState.Modified;

                context.SaveChanges();
            }
        }

        public void SetCard(int userId, string cardData)
        {
            using (var context = new PA7Context())
            {
                // The user must already have a PIN record, because its Id becomes the card's
                // foreign key.
                User usertoUpdate = context.Users.Where(o => o.Id == userId).FirstOrDefault();

                // Every call inserts a new Card row, so calling it twice with the same data stores
                // two cards.
                context.Cards.Add(new Card() { CardData = cardData, PINId = usertoUpdate.PINs.Id});

                context.SaveChanges();
            }
        }
        
        public void Delete(int userId)
        {
            using (var context = new PA7Context())
            {
                // The PIN id is read while the user is still loaded, before either entity is
                // marked for removal.
                var userToDelete = (from u in context.Users where u.Id == userId select u).FirstOrDefault();

                //Before we delete... get PIN
                var id = userToDelete.PINs.Id;
                //Delete the PIN
                var pinToDelete = (from p in context.PINs where p.Id == id select p).FirstOrDefault();
                // The PIN and the user are both removed and then deleted together in one
                // SaveChanges.
                context.PINs.Remove(pinToDelete);
                //Then delete the user
                context.Users.Remove(userToDelete);
                context.SaveChanges();
            }
        }

        public void MoveAllToUserProfile(int oldUserProfile, int newUserProfile, string userModified = "SYSTEM")
        {
            // Moving a profile onto itself would change nothing, so the database is not touched.
            if (oldUserProfile == newUserProfile)
                return;

            using (var context = new PA7Context())
            {
                // The users are loaded into a list before any changes, and everything is written
                // in one SaveChanges.
                var usersToUpdate = context.Users.Where(o => o.UserProfileId == oldUserProfile).ToList();

                foreach (var user in usersToUpdate)
                {
                    user.UserProfileId = newUserProfile;
                    user.UserModified = userModified;
                }

                context.SaveChanges();
            }
        }

        public void MoveAllToSecurityProfile(int oldSecurityProfile, int newSecurityProfile, string userModified = "SYSTEM")
        {
            if (oldSecurityProfile == newSecurityProfile)
                return;

            using (var context = new PA7Context())
            {
                // Works like MoveAllToUserProfile, but for the security profile id.
                var usersToUpdate = context.Users.Where(o => o.SecurityProfileId == oldSecurityProfile).ToList();

                foreach (var user in usersToUpdate)
                {
                    user.SecurityProfileId = newSecurityProfile;
                    user.UserModified = userModified;
                }

                context.SaveChanges();
            }
        }

        public void CreatePreferences(UserPreference toCreate)
        {
            using (var context = new PA7Context())
            {
                // Attaches the preference as Added, so SaveChanges inserts it.
                context.Entry(toCreate).State = System.Data.Entity.EntityState.Added;

                context.SaveChanges();
            }
        }

        public void UpdatePreferences(UserPreference toUpdate)
        {
            using (var context = new PA7Context())
            {
                // Attaches the preference as Modified, so every column is written from the object
                // passed in.
                context.Entry(toUpdate).State = System.Data.Entity.EntityState.Modified;

                context.SaveChanges();
            }
        }

        public UserPreference GetPreferences(int userId)
        {
            using (var context = new PA7Context())
            {
                // Preference is read from the first user with this id while the context is still
                // open.
                return context.Users.Where(u => u.Id == userId).FirstOrDefault().Preference;
            }
        }

        public UserLicense GetLicense(int userId)
        {
            using (var context = new PA7Context())
            {
                // The four license fields are copied into a new UserLicense, so the caller gets no
                // User entity.
                var user = context.Users.Where(u => u.Id == userId).FirstOrDefault();

                return new UserLicense()
                {
                    LicenseStatus = user.LicenseStatus,
                    LicenseType = user.LicenseType,
                    Count = user.LicenseCount,
                    Expiration = user.LicenseExpiration
                };
            }
        }

        private IQueryable<User> filterResults(IQueryable<User> users, UserSearchCriteria criteria)
        {
            // Unassigned means a security or user profile id of 0 or less, and the separate
            // profile filters are skipped in that case.
            if (criteria.SelectUnassigned)
                users = users.Where(o => o.SecurityProfileId <= 0 || o.UserProfileId <= 0);
            else
            {
                // An id of 0 or less means no filter for that profile.
                if (criteria.ProfileId > 0)
                    users = users.Where(o => o.UserProfileId == criteria.ProfileId);
                if (criteria.SecurityProfileId > 0)
                    users = users.Where(o => o.SecurityProfileId == criteria.SecurityProfileId);
            }
            // Text filtering is applied only when both SearchText and Terms are non-empty.
            if (string.IsNullOrEmpty(criteria.SearchText) == false)
            {
                if (string.IsNullOrEmpty(criteria.Terms) == false)
                {
                    // This first filter matches Terms as a substring of any searchable field,
                    // including card data.
                    users = users.Where(o => o.PINs.PINCode.Contains(criteria.Terms)
                                            || o.FirstName.Contains(criteria.Terms)
                                            || o.LastName.Contains(criteria.Terms)
                                            || o.Login.Contains(criteria.Terms)
                                            || o.DepartmentCode.Contains(criteria.Terms)
                                            || o.WorkgroupCode.Contains(criteria.Terms)
                                            || o.JobCode.Contains(criteria.Terms)
                                            || o.DivisionCode.Contains(criteria.Terms)
                                            || o.UnitCode.Contains(criteria.Terms)
                                            || o.AlternateIDs.Alias.Contains(criteria.Terms)
                                            || o.PINs.Cards.Any(c => c.CardData.Contains(criteria.Terms))
                                            );

                    // The second Where is combined with the first by AND; with only
                    // SearchDepartmentCode set, a user whose only match is in JobCode passes the
                    // first filter but fails here. First name, last name and login are always
                    // searched.
                    if (criteria.HasCriteria())
                        users = users.Where(o =>  
                                                o.FirstName.Contains(criteria.Terms) ||
                                                o.LastName.Contains(criteria.Terms) ||
                                                o.Login.Contains(criteria.Terms) ||
                                                (criteria.SearchDepartmentCode && o.DepartmentCode.Contains(criteria.Terms)) ||
                                                (criteria.SearchWorkgroupCode && o.WorkgroupCode.Contains(criteria.Terms)) ||
                                                (criteria.SearchJobCode && o.JobCode.Contains(criteria.Terms)) ||
                                                (criteria.SearchDivisionCode && o.DivisionCode.Contains(criteria.Terms)) ||
                                                (criteria.SearchUnitCode && o.UnitCode.Contains(criteria.Terms)) ||
                                                (criteria.SearchPinCode && o.PINs.PINCode.Contains(criteria.Terms)) ||
                                                (criteria.SearchAlias && o.AlternateIDs.Alias.Contains(criteria.Terms)) ||
                                                (criteria.SearchCardData && o.PINs.Cards.Any(c => c.CardData.Contains(criteria.Terms)))
                            );
                    else
                        users = users.Where(o =>
                                                o.FirstName.Contains(criteria.Terms) ||
                                                o.LastName.Contains(criteria.Terms) ||
                                                o.Login.Contains(criteria.Terms) ||
                                                o.DepartmentCode.Contains(criteria.Terms) ||
                                                o.WorkgroupCode.Contains(criteria.Terms) ||
                                                o.JobCode.Contains(criteria.Terms) ||
                                                o.DivisionCode.Contains(criteria.Terms) ||
                                                o.UnitCode.Contains(criteria.Terms) ||
                                                o.PINs.PINCode.Contains(criteria.Terms) ||
                                                o.AlternateIDs.Alias.Contains(criteria.Terms) ||
                                                o.PINs.Cards.Any(c => c.CardData.Contains(criteria.Terms))
                            );
                }
            }

            return users;
        }

        public void AddToGroup(int userId, int groupId)
        {
            using (PA7Context dbContext = new PA7Context())
            {
                // SingleOrDefault expects at most one membership row per user and group pair.
                var existingGrouping = (from ug in dbContext.UserGroups
                                        where ug.UserId == userId && ug.GroupId == groupId
                                        select ug).SingleOrDefault();

                // it's already in, just exit silently.
                if (existingGrouping != null)
                    return;

                // Reached only when no membership exists yet, so calling this again for the same
                // pair adds nothing.
                dbContext.UserGroups.Add(new UserGroup { UserId = userId, GroupId = groupId });

                dbContext.SaveChanges();
            }
        }

        public void RemoveFromGroup(int userId, int groupId)
        {
            using (PA7Context dbContext = new PA7Context())
            {
                // Looks up the single membership row for the pair; when none exists, the method
                // returns without saving anything.
                var existingGrouping = (from ug in dbContext.UserGroups
                                        where ug.UserId == userId && ug.GroupId == groupId
                                        select ug).SingleOrDefault();

                // it's already out, just exit silently.
                if (existingGrouping == null)
                    return;

                dbContext.UserGroups.Remove(existingGrouping);

                dbContext.SaveChanges();
            }
        }

        public bool IsMemberOfGroup(int userId, int groupId)
        {
            using (PA7Context dbContext = new PA7Context())
            {
                // Only the membership Id is projected, so Any checks existence without loading the
                // row.
                return (from ug in dbContext.UserGroups
                        where ug.UserId == userId && ug.GroupId == groupId
                        select ug.Id).Any();
            }
        }

        private IQueryable<int> getGroupMembersByCriteria(GroupMemberSearchCriteria searchCriteria)
        {
            using (PA7Context dbContext = new PA7Context())
            {
                // Each membership row is joined to its user, so a user in several groups appears
                // once per group unless GroupId narrows the results.
                var results = from ug in dbContext.UserGroups
                              join u in dbContext.Users on ug.UserId equals u.Id
                              select new
                              {
                                  User = u,
                                  Membership = ug,
                              };

                // A GroupId of 0 or less leaves memberships in every group included.
                if (searchCriteria.GroupId > 0)
                    results = results.Where(o => o.Membership.GroupId == searchCriteria.GroupId);

                // Unassigned here checks only the user profile, unlike filterResults, which also
                // checks the security profile.
                if (searchCriteria.SelectUnassigned)
                    results = results.Where(o => o.User.UserProfileId <= 0);
                else
                {
                    if (searchCriteria.ProfileId > 0)
                        results = results.Where(o => o.User.UserProfileId == searchCriteria.ProfileId);
                }

                // Keeps only members whose security profile is marked as admin.
                if (searchCriteria.AdminOnly == true)
                    results = results.Where(o => o.User.SecurityProfile.IsAdmin == true);

                // Returns a query of user ids, one per matching membership row, so the same id can
                // appear more than once.
                return (from u in results select u.User.Id);
            }
        }

        public bool Exists(int userId)
        {
            using (PA7Context dbContext = new PA7Context())
            {
                // Projects only the id, so Any checks existence without loading the user.
                return (from u in dbContext.Users where u.Id == userId select u.Id).Any();
            }
        }

        public bool ExistsAsAdmin(int userId)
        {
            using (PA7Context dbContext = new PA7Context())
            {
                // True only if the user exists and their security profile is marked as admin.
                return (from u in dbContext.Users where u.Id == userId && u.SecurityProfile.IsAdmin == true select u.Id).Any();
            }
        }
    }
}
