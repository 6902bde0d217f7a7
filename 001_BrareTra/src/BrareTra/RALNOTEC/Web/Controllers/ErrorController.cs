using System;
using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    public partial class ErrorController : BaseController
    {
        /// <summary>
        /// Signed-in and anonymous users get the same model, each in the view of its action. Only the
        /// authorization requirement differs.
        /// </summary>
        [Authorize]
        public ActionResult AuthorizedError()
        {
            return View("AuthorizedError", GetModel());
        }

        public ActionResult AnonymousError()
        {
            return View("AnonymousError", GetModel());
        }

        /// <summary>
        /// Uses the locale stored in the session when one is set. If the session is unavailable, or
        /// the stored value is not a boxed int, the exception is swallowed and the base locale
        /// applies.
        /// </summary>
        protected override int GetLocaleId()
        {
            try
            {
                if (!HttpContext.Session[BaseRepository.LCIDKey].IsEmpty())
                    return (int)(HttpContext.Session[BaseRepository.LCIDKey]);
            }
            catch
            {
            }
            return base.GetLocaleId();
        }

        private Exception AddSupplement(Exception e)
        {
            return e;
        }
    }
}
