/*
 * Answers type-ahead lookups with a JSON list of companies that match a search term, each cut down
 * to an id and a name.
 */
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;
using System.Linq;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    public class CompanyController : Controller
    {
        private readonly ICompanyService companyService;

        public CompanyController(ICompanyService companyService)
        {
            this.companyService = companyService;
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public JsonResult TypeAheadSearch(string searchTerm, bool includeAnyLocation = false)
        {
            var companies = companyService.Search(searchTerm).Select(c => new { id = c.CompanyId, name = c.Name });
            // MVC refuses to return JSON to a GET request unless AllowGet is passed, and GET is
            // the only verb this action accepts.
            return Json(companies, JsonRequestBehavior.AllowGet);
        }
    }
}
