using System.Globalization;
using System.Web.Mvc;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Base of the admin site's controllers.
    /// </summary>
    public abstract class BaseController : Controller
    {
        /// <summary>
        /// The signed-in user, or null before login.
        /// </summary>
        protected SiteUser CurrentUser
        {
            get
            {
                return User != null && User.Identity.IsAuthenticated ? new SiteUser(User.Identity.Name) : null;
            }
        }

        /// <summary>
        /// The locale the pages are shown in: the request's thread culture.
        /// </summary>
        protected virtual int GetLocaleId()
        {
            return CultureInfo.CurrentUICulture.LCID;
        }
    }

    /// <summary>
    /// The signed-in user as the login cookie names them.
    /// </summary>
    public class SiteUser
    {
        public SiteUser(string userName)
        {
            UserName = userName;
        }

        public string UserName { get; private set; }
    }
}
