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
    }

    public class SpoolPrinterSearchResult
    {
        public int TotalResultCount { get; set; }
        public List<SpoolPrinter> PageResults { get; set; }
    }

}
