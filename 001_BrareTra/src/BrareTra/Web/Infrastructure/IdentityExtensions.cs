using System.Security.Principal;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.Web.Infrastructure
{
    public static class IdentityExtensions
    {
        /// <summary>
        /// The signed-in user: the user their login name (network name or PIN) names; null when there is none.
        /// </summary>
        public static User GetPASUser(this IIdentity identity)
        {
            IUserService users = DataLayerFactory.UserService();
            return users.GetByNetworkName(identity.Name) ?? users.GetByPIN(identity.Name);
        }
    }
}
