using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// User profiles on the UserProfile table. The task runner's user checker calls
    /// AutoResetMemberBalances: the active users of each profile whose allowance reset is due get
    /// the profile's allowances again, and the profile's reset date moves to the next one. The
    /// members nothing in the build calls are not supported.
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
                    users.UpdateAllUserBalances(profile.UserProfileId, profile.BWAllowanceDefault, profile.ColorAllowanceDefault, false);
                    profile.AutoResetAllowanceWhen = profile.CalculateNextAllowanceResetDate();
                }
                unitOfWork.Commit();
            }
        }

        public List<UserProfile> GetAll() { throw new NotSupportedException(); }
        public UserProfile GetById(int id) { throw new NotSupportedException(); }
        public ValidateResult Create(UserProfile userProfile) { throw new NotSupportedException(); }
        public ValidateResult Update(UserProfile userProfile) { throw new NotSupportedException(); }
        public ValidateResult Delete(int id) { throw new NotSupportedException(); }
        public void ResetMemberBalances(int profileId, PABalanceResetOption option, decimal newBWBalance, decimal newColorBalance, bool resetAdditional) { throw new NotSupportedException(); }
        public int GetNumberOfUsersInProfile(int profileId) { throw new NotSupportedException(); }
        public UserProfile GetDefault() { throw new NotSupportedException(); }
        public void SetDefault(int id) { throw new NotSupportedException(); }
        public void MoveUsersToNewProfile(int currentProfileId, int newProfileId, string userModifid) { throw new NotSupportedException(); }
        public bool CheckDuplicateName(string name, int id) { throw new NotSupportedException(); }
    }
}
