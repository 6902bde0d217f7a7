/*
 * Exposes one read-only endpoint that returns every paper size from the paper size service,
 * wrapped in a 200 OK response.
 */
using System.Web;
using System.Web.Http;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices.Controllers
{
    public class PaperSizesController : BaseController
    {
        private readonly IPaperSizeService _paperSizeService;

        public PaperSizesController(IPaperSizeService paperSizeService)
        {
            _paperSizeService = paperSizeService;
        }

        public IHttpActionResult GetAll()
        {
            return Ok(_paperSizeService.GetAllPaperSizes());
        }

    }
}
