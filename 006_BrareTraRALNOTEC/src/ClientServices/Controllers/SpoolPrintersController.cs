using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Http;
using BrareTra.RALNOTEC.DataLayer;
using System.Data.SqlClient;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.OfflineLogging;

namespace BrareTra.RALNOTEC.ClientServices.Controllers {
  [NoPerformance]
  public class SpoolPrintersController : BaseController {
    private IQueueService _queueService;

    #region constructors

    public SpoolPrintersController (IQueueService queueService) {
      _queueService = queueService;
    }

    #endregion
    #region actions
    /// <summary>
    /// A null queue list from the service is reported as 404; an empty list returns an empty
    /// result.
    /// </summary>
    public IHttpActionResult GetAll() {
      var queues = _queueService.GetAll();
      if(queues == null) { return NotFound(); }
      var spoolPrinters = SpoolPrinter.FromQueues(queues);
      return Ok(spoolPrinters);
    }

    public IHttpActionResult Get(string printerName) {
      var queues = _queueService.GetAll();
      if(queues == null) { return NotFound(); }
      // Printer names match exactly and case-sensitively; with duplicate names the first queue
      // wins.
      var q = queues.Where(p => p.PrinterName == printerName).FirstOrDefault();
      if(q == null) { return NotFound(); }

      var spoolPrinter = SpoolPrinter.FromQueue(q);
      return Ok(spoolPrinter);

    }

    public IHttpActionResult Search(SpoolPrinterSearchCriteria criteria) {
      // Whitespace-only search text is rejected the same way as a null criteria.
      if(criteria == null
        || string.IsNullOrWhiteSpace(criteria.SearchText)) {
        return BadRequest("Criteria:Can not be null");
      }
      var queues = _queueService.Search(criteria.SearchText);
      if(queues == null) { return NotFound(); }
      var results = SpoolPrinter.FromQueues(queues);
      // The service search may return loose matches; only exact printer name or host name matches
      // are kept, compared case-sensitively.
      var spoolPrinters =results.Where(p => p.PrinterName == criteria.SearchText || p.PrinterHostName == criteria.SearchText).ToList();
      if(criteria.ExcludeGlobalPrinters) {
        // Drops printers whose queues are all global; a printer with no queues is also dropped,
        // because All is true on an empty list.
        spoolPrinters = spoolPrinters.Where(p => !p.Queues.All(q=>q.IsGlobalQueue)).ToList();
      }
      return Ok(spoolPrinters);
    }
    #endregion
  }
}
