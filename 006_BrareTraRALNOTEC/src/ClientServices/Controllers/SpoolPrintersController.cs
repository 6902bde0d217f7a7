/*
 * Exposes spool printers built from the print queues held by IQueueService, with actions to list
 * all, fetch one by spool name, or search. Each action turns queues into SpoolPrinter objects
 * using the current list of queue servers, and returns 404 when the queue service returns null.
 */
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
    public IHttpActionResult GetAll() {
      var queues = _queueService.GetQueues();
      if(queues == null) { return NotFound(); }
      var spoolPrinters = SpoolPrinter.FromQueues(queues, _queueService.GetQueueServers());
      return Ok(spoolPrinters);
    }

    public IHttpActionResult Get(string printerName) {
      var queues = _queueService.GetQueues();
      if(queues == null) { return NotFound(); }
      // The match on PrintSpoolName is exact and case-sensitive, and the first match wins when
      // several queues share a name.
      var q = queues.Where(p => p.PrintSpoolName == printerName).FirstOrDefault();
      if(q == null) { return NotFound(); }

      var spoolPrinter = SpoolPrinter.FromQueue(q, _queueService.GetQueueServers());
      return Ok(spoolPrinter);

    }

    public IHttpActionResult Search(SpoolPrinterSearchCriteria criteria) {
      // A null criteria object or a SearchFor that is empty or only whitespace is rejected with
      // 400.
      if(criteria == null
        || string.IsNullOrWhiteSpace(criteria.SearchFor)) {
        return BadRequest("Criteria:Can not be null");
      }
      int totalCount;
      var queues = _queueService.SearchQueues(new QueueSearchCriteria { SearchFor = criteria.SearchFor, QueueServerId = criteria.QueueServerId }, criteria.PagingInfo, out totalCount);
      if(queues == null) { return NotFound(); }
      var results = SpoolPrinter.FromQueues(queues, _queueService.GetQueueServers());
      // Keeps only printers whose name or host name equals SearchFor exactly. The filter runs
      // after the service has applied paging, so a page can hold fewer items than requested.
      var spoolPrinters =results.Where(p => p.PrinterName == criteria.SearchFor || p.PrinterHostName == criteria.SearchFor).ToList();
      if(criteria.ExcludeGlobalPrinters) {
        // A printer is dropped only when every one of its queues is global, so one non-global
        // queue keeps it in the results. All returns true for an empty set, so a printer with no
        // queues is also dropped.
        spoolPrinters = spoolPrinters.Where(p => !p.Queues.All(q=>q.IsGlobalQueue)).ToList();
      }
      return Ok(spoolPrinters);
    }
    #endregion
  }
}
