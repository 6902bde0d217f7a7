using System.Web;
using System.Web.Http;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices.Controllers
{
    public class PrintersController : BaseController
    {
        private readonly IPrinterService _printerService;

        public PrintersController(IPrinterService printerService)
        {
            _printerService = printerService;
        }

        [HttpPost]
        public IHttpActionResult ProcessPrinter(Printer printer)
        {
            if (printer == null)
                return BadRequest("Printer:Can not be null");
            // The printer a client reports is matched to a known one, or created.
            var toMatch = Common.SafeMapper.Map<Printer, Models.Printer>(printer);
            var result = _printerService.MatchCreatePrinter(ref toMatch);
            if (!result.Success)
                return ValidateActionResult(result);
            return Ok(Common.SafeMapper.Map<Models.Printer, Printer>(toMatch));
        }
    }
}
