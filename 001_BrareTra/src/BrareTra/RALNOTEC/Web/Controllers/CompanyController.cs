using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    public class CompanyController : Controller
    {
        private readonly ICompanyService companyService;

        public CompanyController(ICompanyService companyService)
        {
        }

        /// <summary>
        /// Called on each keystroke, so it is restricted to AJAX or child-action use and answers
        /// with JSON.
        /// </summary>
        [HttpGet]
        [AjaxOrChildActionOnly]
        public JsonResult TypeAheadSearch(string searchTerm, bool includeAnyLocation = false)
        {
            return null;
        }
    }
}
