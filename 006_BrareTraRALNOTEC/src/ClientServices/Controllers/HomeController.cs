/*
 * Serves an MVC page by rendering the default view for the Index action.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.ClientServices.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
