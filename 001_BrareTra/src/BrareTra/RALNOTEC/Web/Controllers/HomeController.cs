using System;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Web.Extensions;
using BrareTra.RALNOTEC.Web.ViewModels.Home;
using BrareTra.Web;










namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// With no policy set, any authenticated user passes, so Index is open more widely than
    /// AdminIndex's name implies.
    /// </summary>
    [AuthorizeQUASATOSecurity]
    public class HomeController : BaseController
    {
        public ActionResult Index()
        {
            return null;
        }

        public ActionResult AdminIndex()
        {
            return null;
        }

        /// <summary>
        /// Private, so MVC never exposes it as an action; it is reachable only from within this
        /// controller.
        /// </summary>
        private ActionResult AdminCopierGroups()
        {
            return null;
        }
    }
}
