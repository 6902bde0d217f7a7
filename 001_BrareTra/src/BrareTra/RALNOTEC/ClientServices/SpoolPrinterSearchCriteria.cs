using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
    public class SpoolPrinterSearchCriteria
    {
        public string SearchFor { get; set; }
        /// <summary>
        /// Defaults to true, so a search sent without setting this flag returns shared printers
        /// only.
        /// </summary>
        public bool SharedOnly { get; set; } = true;
        public int QueueServerId { get; set; }
        /// <summary>
        /// Defaults to true, so queues are left out unless the caller clears this flag.
        /// </summary>
        public bool ExcludeQueues { get; set; } = true;
        public PagingInfo PagingInfo { get; set; }
        /// <summary>Leaves out the printers whose queues are all hub (global) queues.</summary>
        public bool ExcludeGlobalPrinters { get; set; }
    }

    public class SpoolPrinterSearchResult
    {
        public int TotalResultCount { get; set; }
        public List<SpoolPrinter> PageResults { get; set; }

        /// <summary>
        /// The page's printers and the number of all found (PageResults, TotalResultCount), and
        /// the printers skipped and asked for (0: all), as the queue screen reads them.
        /// </summary>
        public List<SpoolPrinter> Printers { get { return PageResults; } set { PageResults = value; } }
        public int PrinterCount { get { return TotalResultCount; } set { TotalResultCount = value; } }
        public int Skip { get; set; }
        public int Take { get; set; }
    }

}
