using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// User profiles on the UserProfile table. The task runner's user checker calls
    /// AutoResetMemberBalances: the active users of each profile whose allowance reset is due get (as its reset option says)
    /// the profile's allowances again, and the profile's reset date moves to the next one. The
    /// profiles screen lists, creates, edits and deletes them, sets the default profile, moves a
    /// profile's users to another and lists its members; the members nothing in the build calls are
    /// not supported.
    /// </summary>
    public class UserProfileService : IUserProfileService
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IRepositoryFactory _repositoryFactory;

        public UserProfileService() : this(new UnitOfWorkFactory(), new RepositoryFactory())
        {
        }

        public UserProfileService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _repositoryFactory = repositoryFactory;
        }

        public void AutoResetMemberBalances()
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var users = _repositoryFactory.Create<IUserRepository>(unitOfWork);
                var now = DateTime.Now;
                var due = ((BrareTraUnitOfWork)unitOfWork).DataContext.UserProfiles
                    .Where(p => p.AutoResetAllowance != PADateTimeRepeatType.Never && p.AutoResetAllowanceWhen <= now).ToList();
                foreach (UserProfile profile in due)
                {
                    // the profile's reset option: only the balances at zero, or at zero or below; else all
                    if (profile.AllowanceResetOption == PABalanceResetOption.Zero)
                        users.UpdateAllUserZeroBalances(profile.UserProfileId, profile.BWAllowanceDefault, profile.ColorAllowanceDefault, false);
                    else if (profile.AllowanceResetOption == PABalanceResetOption.ZeroAndNegative)
                        users.UpdateAllUserZeroAndNonNegativeBalances(profile.UserProfileId, profile.BWAllowanceDefault, profile.ColorAllowanceDefault, false);
                    else
                        users.UpdateAllUserBalances(profile.UserProfileId, profile.BWAllowanceDefault, profile.ColorAllowanceDefault, false);
                    profile.AutoResetAllowanceWhen = profile.CalculateNextAllowanceResetDate();
                }
                unitOfWork.Commit();
            }
        }

        public List<UserProfile> GetAll()
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                return unitOfWork.DataContext.UserProfiles.OrderBy(p => p.Name).ToList();
            }
        }

        public UserProfile GetById(int id)
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                return unitOfWork.DataContext.UserProfiles.Find(id);
            }
        }

        /// <summary>
        /// A profile without a name, or with the name of another profile, is refused.
        /// </summary>
        public ValidateResult Create(UserProfile userProfile)
        {
            return Save(userProfile);
        }

        public ValidateResult Update(UserProfile userProfile)
        {
            return Save(userProfile);
        }

        /// <summary>
        /// Only the named columns and the modification date are written.
        /// </summary>
        public void UpdateUserProfile(UserProfile userProfile, string[] fields)
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                userProfile.DateModified = DateTime.Now;
                var entry = unitOfWork.DataContext.Entry(userProfile);
                entry.State = System.Data.Entity.EntityState.Unchanged;
                foreach (string field in fields.Concat(new[] { nameof(UserProfile.DateModified) }))
                    entry.Property(typeof(UserProfile).GetProperty(field, System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).Name).IsModified = true;
                unitOfWork.Commit();
            }
        }

        public void UpdateUserAllowance(UserProfile userProfile)
        {
            UpdateUserProfile(userProfile, new[] { nameof(UserProfile.AllowanceResetOption) });
        }

        public ValidateResult Delete(int id)
        {
            var result = new ValidateResult();
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                var profile = unitOfWork.DataContext.UserProfiles.Find(id);
                if (profile == null)
                {
                    result.AddError("Not found");
                    return result;
                }
                unitOfWork.DataContext.UserProfiles.Remove(profile);
                unitOfWork.Commit();
            }
            return result;
        }

        private ValidateResult Save(UserProfile userProfile)
        {
            var result = new ValidateResult();
            if (string.IsNullOrWhiteSpace(userProfile.Name))
            {
                result.AddError("Name is required", "Name");
            }
            else if (CheckDuplicateName(userProfile.Name, userProfile.UserProfileId))
            {
                result.AddError("Name already exists", "Name");
            }
            if (!result.Success)
            {
                return result;
            }
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                userProfile.DateModified = DateTime.Now;
                unitOfWork.DataContext.Entry(userProfile).State = userProfile.UserProfileId == 0 ? System.Data.Entity.EntityState.Added : System.Data.Entity.EntityState.Modified;
                unitOfWork.Commit();
            }
            result.SavedId = userProfile.UserProfileId;
            return result;
        }
        public void ResetMemberBalances(int profileId, PABalanceResetOption option, decimal newBWBalance, decimal newColorBalance, bool resetAdditional) { throw new NotSupportedException(); }
        public int GetNumberOfUsersInProfile(int profileId) { throw new NotSupportedException(); }
        /// <summary>
        /// The default profile is the system settings' DefaultUserProfileId (kept once the settings row exists);
        /// null while none is set.
        /// </summary>
        public UserProfile GetDefault()
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                int id = unitOfWork.DataContext.Database.SqlQuery<int?>("SELECT DefaultUserProfileId FROM SystemSettings").FirstOrDefault() ?? 0;
                return id == 0 ? null : unitOfWork.DataContext.UserProfiles.Find(id);
            }
        }

        /// <summary>
        /// The default profile is the system settings' DefaultUserProfileId (kept once the settings row exists).
        /// </summary>
        public void SetDefault(int id)
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                unitOfWork.DataContext.Database.ExecuteSqlCommand("UPDATE SystemSettings SET DefaultUserProfileId = @p0", id);
            }
        }

        public void MoveUsersToNewProfile(int currentProfileId, int newProfileId, string userModifid)
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                foreach (User user in unitOfWork.DataContext.Users.Where(u => u.UserProfileId == currentProfileId).ToList())
                {
                    user.UserProfileId = newProfileId;
                    user.UserModified = userModifid;
                    user.DateModified = DateTime.Now;
                }
                unitOfWork.Commit();
            }
        }

        /// <summary>
        /// The user names of the profile's members.
        /// </summary>
        public List<string> GetMembersInProfile(int profileId)
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                return unitOfWork.DataContext.Users.Where(u => u.UserProfileId == profileId).OrderBy(u => u.UserName).Select(u => u.UserName).ToList();
            }
        }
        public bool CheckDuplicateName(string name, int id)
        {
            return GetAll().Any(p => p.UserProfileId != id && string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
