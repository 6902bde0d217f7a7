/*
 * Declares spool printer lookups: a single printer by name, the full list, or a search with
 * criteria that yields a SpoolPrinterSearchResult.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
    public interface ISpoolPrinterWebApiService : IWebApiService
    {
        Task<APIResult<SpoolPrinter>> GetPrinterInfoAsync(string spoolPrinterName);
        Task<APIResult<List<SpoolPrinter>>> GetPrintersAsync();
        Task<APIResult<SpoolPrinterSearchResult>> SearchPrintersAsync(SpoolPrinterSearchCriteria critera);

    }
}
