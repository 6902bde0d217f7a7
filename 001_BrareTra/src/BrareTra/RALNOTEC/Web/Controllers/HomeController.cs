/*
 * Serves the home page to any user who passes the security attribute; AdminIndex renders that same
 * Index view.
 */
using System;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;
using Newtonsoft.Json;
using BrareTra.Web;










namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// No policy or licence feature is required here, unlike the other controllers.
    /// </summary>
    [AuthorizeQUASATOSecurity]
    public class HomeController : BaseController
    {
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult AdminIndex()
        {
            return View("Index");
        }

        private ActionResult AdminCopierGroups()
        {
            return null;
        }
    }
}
