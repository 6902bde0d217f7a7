using System.Security.Principal;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Security
{
    /// <summary>
    /// What the signed-in user may do: the licence's features and the user's policies.
    /// </summary>
    public static class PrincipalExtensions
    {
        /// <summary>
        /// The licence, as the core library's licence check decides it, includes the feature.
        /// </summary>
        public static bool License(this IPrincipal user, PALicenseFeatures feature)
        {
            var license = CachedSettings.License;
            return license != null && license.HasFeature(feature);
        }

        /// <summary>
        /// The signed-in user's security profile, as stored now, holds the policy (all its parts, or
        /// with any set one of them); with no policy named (NA), any policy at all.
        /// </summary>
        public static bool HasAnyPolicy(this IPrincipal user, PAPolicies policy, bool any = false)
        {
            if (user == null || !user.Identity.IsAuthenticated)
                return false;
            IUserService users = DataLayerFactory.UserService();
            User found = users.GetByNetworkName(user.Identity.Name, true) ?? users.GetByPIN(user.Identity.Name, true);
            var held = found?.SecurityProfile?.Policies ?? PAPolicies.NA;
            return policy == PAPolicies.NA ? held != PAPolicies.NA : any ? (held & policy) != PAPolicies.NA : (held & policy) == policy;
        }
    
        /// <summary>
        /// The signed-in user's settings for the job screens: whether they see every user's jobs (they
        /// may manage job accounting). No user of this program stores a time zone of their own, so
        /// none overrides the server's (TimeZoneOverride false, TimeOffset 0).
        /// </summary>
        public static UserSettings GetUserSettings(this IPrincipal user)
        {
            return new UserSettings { RecordSystemWide = user.HasAnyPolicy(PAPolicies.CanManageJobAccounting) };
        }

        /// <summary>
        /// The signed-in user's id: the user their login name (network name or PIN) names, as
        /// AuthenticationController.SignIn finds them; 0 when there is none.
        /// </summary>
        public static int IntId(this IPrincipal user)
        {
            IUserService users = DataLayerFactory.UserService();
            User found = users.GetByNetworkName(user.Identity.Name) ?? users.GetByPIN(user.Identity.Name);
            return found == null ? 0 : found.UserId;
        }
    }

    /// <summary>
    /// A user's settings for the job screens (PrincipalExtensions.GetUserSettings).
    /// </summary>
    public class UserSettings
    {
        public bool RecordSystemWide { get; set; }
        public bool TimeZoneOverride { get; set; }
        public int TimeOffset { get; set; }
    }
}
