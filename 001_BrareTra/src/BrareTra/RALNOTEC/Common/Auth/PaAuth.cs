using System.Security.Claims;
using System.Threading;

namespace BrareTra.RALNOTEC.Common.Auth
{
    /// <summary>The signed-in caller of the current request (the bearer token's user).</summary>
    public static class PaAuth
    {
        /// <summary>0 when no one is signed in.</summary>
        public static int UserId
        {
            get
            {
                var id = (Thread.CurrentPrincipal as ClaimsPrincipal)?.FindFirst(ClaimTypes.NameIdentifier);
                int userId;
                return id != null && Thread.CurrentPrincipal.Identity.IsAuthenticated && int.TryParse(id.Value, out userId) ? userId : 0;
            }
        }
    }
}
