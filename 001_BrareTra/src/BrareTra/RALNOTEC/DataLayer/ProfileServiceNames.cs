using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The names the user profiles screen calls IUserProfileService's members by.
    /// </summary>
    public static class UserProfileServiceNames
    {
        public static UserProfile GetUserProfile(this IUserProfileService service, int id)
        {
            return service.GetById(id);
        }

        /// <summary>
        /// The profile, and its cost modifier (null without a profile).
        /// </summary>
        public static UserProfile GetUserProfile(this IUserProfileService service, int id, out CostModifier modifier)
        {
            UserProfile profile = service.GetById(id);
            modifier = profile != null ? profile.CostModifier : null;
            return profile;
        }

        public static List<UserProfile> ListUserProfiles(this IUserProfileService service)
        {
            return service.GetAll();
        }

        /// <summary>
        /// The profiles with the options' name, in any case.
        /// </summary>
        public static List<UserProfile> ListUserProfiles(this IUserProfileService service, UserProfileListOptions options)
        {
            return service.GetAll().FindAll(p => string.Equals(p.Name, options.Name, StringComparison.OrdinalIgnoreCase));
        }

        public static ValidateResult CreateUserProfile(this IUserProfileService service, UserProfile userProfile)
        {
            return service.Create(userProfile);
        }

        public static ValidateResult DeleteUserProfile(this IUserProfileService service, int id)
        {
            return service.Delete(id);
        }

        public static void SetDefaultUserProfile(this IUserProfileService service, int id)
        {
            service.SetDefault(id);
        }

        /// <summary>
        /// Moves the profile's users to the new profile (the signed-in user, the request's principal,
        /// is recorded as the one who changed them), then deletes the profile.
        /// </summary>
        public static void RemoveProfileFromUsers(this IUserProfileService service, int currentProfileId, int newProfileId)
        {
            var principal = System.Threading.Thread.CurrentPrincipal;
            service.MoveUsersToNewProfile(currentProfileId, newProfileId, principal != null ? principal.Identity.Name : null);
            service.Delete(currentProfileId);
        }
    }

    /// <summary>
    /// What ListUserProfiles looks for: the profiles' name.
    /// </summary>
    public class UserProfileListOptions
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// The names the security profiles screen calls ISecurityProfileService's members by.
    /// </summary>
    public static class SecurityProfileServiceNames
    {
        public static SecurityProfile GetSecurityProfileById(this ISecurityProfileService service, int id)
        {
            return service.GetById(id);
        }

        public static ValidateResult DeleteSecurityProfile(this ISecurityProfileService service, int id)
        {
            return service.Delete(id);
        }

        public static void ChangeDefaultProfile(this ISecurityProfileService service, int id)
        {
            service.SetDefault(id);
        }
    }
}
