/*
 * Serves the full application list over Web API: the injected application service supplies the
 * list and GetAll returns it in a 200 response.
 */
using System.Web.Http;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices.Controllers
{
    public class AppListController : BaseController
    {
        private IApplicationService _appService;

        public AppListController(IApplicationService appService)
        {
            _appService = appService;
        }

        public IHttpActionResult GetAll()
        {
            return Ok(_appService.GetAllApplications());
        }
    }
}
