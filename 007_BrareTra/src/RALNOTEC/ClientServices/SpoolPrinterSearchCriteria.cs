/*
 * Filter inputs for a spool printer search: text, a shared-only flag, a queue server id, queue
 * exclusion and paging information.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
    using BrareTra.RALNOTEC.Models;
    public class SpoolPrinterSearchCriteria
    {
        public string SearchFor { get; set; }
        public bool SharedOnly { get; set; }
        public int QueueServerId { get; set; }
        public bool ExcludeQueues { get; set; }
        public PagingInfo PagingInfo { get; set; }
    }
}
