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
        /// The locale the pages are shown in: the request's thread culture.
        /// </summary>
        protected virtual int GetLocaleId()
        {
            return CultureInfo.CurrentUICulture.LCID;
        }
    }
}
