/*
 * Matches a printer a client reports against stored printers, creating one when none matches, and
 * returns it with its stored key and a virtual-printer flag. The client type is mapped to the
 * model type for the service and mapped back for the reply.
 */
using System.Web;
using System.Web.Http;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices.Controllers
{
    public class PrintersController : BaseController
    {
        private readonly IPrinterService _printerService;
        private readonly ISettingsRetrieveService _settingsService;

        public PrintersController(IPrinterService printerService, ISettingsRetrieveService settingsService)
        {
            _printerService = printerService;
            _settingsService = settingsService;
        }

        [HttpPost]
        public IHttpActionResult ProcessPrinter(Printer printer)
        {
            if (printer == null)
                return BadRequest("Printer:Can not be null");
            // The printer a client reports is matched to a known one, or created.
            var toMatch = Common.SafeMapper.Map<Printer, Models.Printer>(printer);
            // The service may replace toMatch through ref, so the reply is built from the stored
            // printer, not the submitted one.
            var result = _printerService.MatchCreatePrinter(ref toMatch);
            // A failed match returns the service's validation result instead of a printer.
            if (!result.Success)
                return ValidateActionResult(result);
            var answer = Common.SafeMapper.Map<Models.Printer, Printer>(toMatch);
            // the stored printer's key (the model's DeviceId) is the Id the client submits held jobs with
            answer.Id = toMatch.DeviceId;
            // virtual: a local or file port, a virtual driver, a port the virtual printer filter matches, or stored as virtual
            answer.IsVirtual = toMatch.DetectIsVirtual(_settingsService.GetGeneralSettings()?.VirtualPrinterFilter);
            // When no general settings exist, the null-conditional passes a null filter to
            // DetectIsVirtual.
            return Ok(answer);
        }
    }
}
