using System.Security.Principal;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// What the site lets its users do beyond their policies.
    /// </summary>
    public class AppLogic
    {
        public static AppLogic Instance { get; } = new AppLogic();

        /// <summary>
        /// Whether the site's licence (as CachedSettings holds it) is valid.
        /// </summary>
        public static bool LicenceValid => CachedSettings.License.LicenseValid;

        /// <summary>
        /// Whether the user may approve computers: this program's computers need no approval (false).
        /// </summary>
        public bool CanApprove(IIdentity user)
        {
            return false;
        }
    }
}
