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
            return null;
        }
    }
}
