using System.Collections.Generic;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Provides methods for getting information about printers that are installed
    /// on the server's operating system.
    /// </summary>
    public class SpoolPrinterWebApiService : BaseAPIService, ISpoolPrinterWebApiService, IWebApiService
    {
        public SpoolPrinterWebApiService(string uri) : base(uri)
        {
        }

        /// <summary>
        /// Get the list of printers that exist on the OS.
        /// </summary>
        /// <returns>
        /// The list of <see cref="SpoolPrinter"/>s that exist on the OS.
        /// </returns>
        public async Task<APIResult<List<SpoolPrinter>>> GetPrintersAsync()
        {
            // Each call creates its own client and disposes it when the request completes, so no
            // client instance is shared between calls.
            using (var client = _getClient())
            {
                // The endpoint takes no arguments, so the shared default method and parameters are
                // sent unchanged.
                return await client.ExecuteAsync<APIResult<List<SpoolPrinter>>>("api/SpoolPrinter/GetPrinters", default_method, default_params).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Retrieves information about an existing print spool printer.
        /// </summary>
        /// <param name="spoolPrinterName">
        /// The name of the printer to retrieve information for.
        /// </param>
        /// <returns>
        /// The <see cref="SpoolPrinter"/> with details about the printer.
        /// </returns>
        public async Task<APIResult<SpoolPrinter>> GetPrinterInfoAsync(string spoolPrinterName)
        {
            using (var client = _getClient())
            {
                // The parameter key must match the server's argument name exactly; a null name is
                // still sent under this key rather than rejected here.
                return await client.ExecuteAsync<APIResult<SpoolPrinter>>("api/SpoolPrinter/GetPrinterInfo", default_method, new Dictionary<string, object>() { { "spoolPrinterName", spoolPrinterName } }).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Searches for printers that match search criteria.
        /// </summary>
        /// <param name="criteria">
        /// The search criteria to use to search for the printers.
        /// </param>
        /// <returns>
        /// The <see cref="SpoolPrinterSearchResult"/> of the search.
        /// </returns>
        public async Task<APIResult<SpoolPrinterSearchResult>> SearchPrintersAsync(SpoolPrinterSearchCriteria criteria)
        {
            using (var client = _getClient())
            {
                // The whole criteria object is passed under the "criteria" key, so its shape must
                // match what the search endpoint expects.
                return await client.ExecuteAsync<APIResult<SpoolPrinterSearchResult>>("api/SpoolPrinter/SearchPrinters", default_method, new Dictionary<string, object>() { { "criteria", criteria } }).ConfigureAwait(false);
            }
        }

        public Task<APIResult<SpoolPrinterSearchResult>> GetInstalledSpoolersAsync(string search, int skip, int take)
        {
            return SearchPrintersAsync(new SpoolPrinterSearchCriteria { SearchFor = search, SharedOnly = false, ExcludeQueues = false, PagingInfo = new PagingInfo { PageSize = take, PageIndex = take > 0 ? skip / take : 0 } });
        }

        public async Task<APIResult<PrinterInfo>> UpdateAsync(string spoolPrinterName)
        {
            var printer = await GetPrinterInfoAsync(spoolPrinterName).ConfigureAwait(false);
            var result = new APIResult<PrinterInfo>(printer.Data == null ? System.Net.HttpStatusCode.NotFound : System.Net.HttpStatusCode.OK, printer.Message);
            if (printer.Data != null)
                result.Data = new PrinterInfo { Name = printer.Data.Name, IsActive = true, Enabled = (printer.Data.Status & SpoolPrinterStatus.Offline) == 0, Status = (int)printer.Data.Status };
            return result;
        }
    }
}
