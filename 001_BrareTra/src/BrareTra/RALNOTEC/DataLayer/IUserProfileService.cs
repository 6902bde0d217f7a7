using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Interface for the User Profile Service
    /// </summary>
    public interface IUserProfileService
    {
        List<UserProfile> GetAll();
        UserProfile GetById(int id);
        ValidateResult Create(UserProfile userProfile);
        ValidateResult Update(UserProfile userProfile);

        /// <summary>
        /// Stores only the named fields (property names, any case) of the profile.
        /// </summary>
        void UpdateUserProfile(UserProfile userProfile, string[] fields);

        /// <summary>
        /// Stores the profile's allowance reset option.
        /// </summary>
        void UpdateUserAllowance(UserProfile userProfile);
        ValidateResult Delete(int id);
        /// <summary>
        /// The option decides which members are reset to the new mono and colour balances;
        /// resetAdditional also resets the additional balance.
        /// </summary>
        void ResetMemberBalances(int profileId, PABalanceResetOption option, decimal newBWBalance, decimal newColorBalance, bool resetAdditional);
        /// <summary>
        /// Resets balances for every profile that is due, using each profile's own settings.
        /// </summary>
        void AutoResetMemberBalances();
        int GetNumberOfUsersInProfile(int profileId);
        /// <summary>
        /// Returns the profile currently marked as the default.
        /// </summary>
        UserProfile GetDefault();
        void SetDefault(int id);
        void MoveUsersToNewProfile(int currentProfileId, int newProfileId, string userModifid);
        /// <summary>
        /// The id is excluded from the duplicate check so a profile being edited does not clash
        /// with itself.
        /// </summary>
        bool CheckDuplicateName(string name, int id);
        List<string> GetMembersInProfile(int profileId);        
    }
}
