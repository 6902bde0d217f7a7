using System.Web;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Security;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>What the signed-in user is to the site: an administrator (a security profile with BrareTraAdmin) or a user.</summary>
    public enum UserRole
    {
        User,
        Administrator
    }

    /// <summary>The administration rights a user's security profile grants, as its policies.</summary>
    public enum AdminPermission
    {
        ManageUsers = PAPolicies.CanManageUsers
    }
}

namespace BrareTra.RALNOTEC
{
    /// <summary>
    /// The signed-in user of the current request as the views ask about it: role and rights from the security
    /// profile's policies.
    /// </summary>
    public static class GlobalAdapter
    {
        public static SignedInUser User
        {
            get { return new SignedInUser(); }
        }

        public class SignedInUser
        {
            public UserRole UserRole
            {
                get { return HttpContext.Current.User.HasAnyPolicy(PAPolicies.BrareTraAdmin) ? UserRole.Administrator : UserRole.User; }
            }

            public bool HasGroupPermission(AdminPermission permission)
            {
                return HttpContext.Current.User.HasAnyPolicy((PAPolicies)permission);
            }
        }
    }
}
