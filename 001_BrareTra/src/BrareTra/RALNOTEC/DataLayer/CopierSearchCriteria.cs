using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Which copiers a copier search takes. Written from its callers; no part declares it.
    /// </summary>
    public class CopierSearchCriteria
    {
        public int CompanyId { get; set; }
        public string IPAddress { get; set; }
        public string Location { get; set; }
        public string CopierName { get; set; }
        public List<PACopierType> CopierTypes { get; set; }
        public string PCServerName { get; set; }
        public bool? IncludeGroups { get; set; }
        public string GroupGUID { get; set; }
    }
}
