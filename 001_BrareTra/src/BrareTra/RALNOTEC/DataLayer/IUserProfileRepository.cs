/*
 * Declares storage for user profiles: fetch by id, as the default or by member user, list all or
 * those needing a reset, create, update, delete, set the default and count name uses.
 */
using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Interface for the User Profile Repository.
    /// </summary>
    public interface IUserProfileRepository
    {
        /// <summary>
        /// deepLoad defaults to false, so callers get the shallow profile unless they ask for more.
        /// </summary>
        UserProfile Get(int profileId, bool deepLoad = false);

        UserProfile GetDefault(bool deepLoad = false);

        UserProfile GetForUser(int userId, bool deepLoad = false);

        List<UserProfile> ListAll();

        List<UserProfile> ListRequiringReset();

        void Create(UserProfile toCreate);

        void Update(UserProfile toUpdate);

        void UpdateAllTrackOption(PATrackOption from, PATrackOption to);

        void UpdateAllowanceResetDate(int profileId, DateTime? resetWhen);

        void Delete(int profileId);
        
        void SetDefault(int userProfileId);

        int CountNameOccurances(string name, int id);
    }
}
