using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ClientServices
{
	/// <summary>
	/// Lookups are by spool printer name; a failed retrieval is reported as null data in the
	/// result.
	/// </summary>
	public interface ISpoolPrinterWebApiService : IWebApiService
	{
		/// <summary>
		/// Gets the printer based upon the RALNOTEC generated driver name
		/// </summary>
		/// <param name="spoolPrinterName">Spool printer name</param>
		/// <returns>the SpoolPrinter or null if the object could not be retrieved</returns>
		Task<APIResult<SpoolPrinter>> GetPrinterInfoAsync(string spoolPrinterName);

		/// <summary>
		/// Gets a list of all available printers
		/// </summary>
		/// <returns>the List of SpoolPrinters or null if the objects could not be retrieved</returns>
		Task<APIResult<List<SpoolPrinter>>> GetPrintersAsync();

		/// <summary>
		/// Gets a list of spool printers by specified search criteria
		/// </summary>
		/// <param name="critera">SpoolPrinterSearchCriteria used to specify various search requirements</param>
		/// <returns>the list of SpoolPrinters or null if the objects could not be retrieved</returns>
		Task<APIResult<SpoolPrinterSearchResult>> SearchPrintersAsync(SpoolPrinterSearchCriteria critera);

		/// <summary>
		/// One page (skip, take; 0: all) of the spooler's installed printers that the search finds,
		/// shared or not, its own queues among them
		/// </summary>
		Task<APIResult<SpoolPrinterSearchResult>> GetInstalledSpoolersAsync(string search, int skip, int take);

		/// <summary>
		/// Reads the printer's state afresh from the spooler; not Success when it has no such printer
		/// </summary>
		Task<APIResult<PrinterInfo>> UpdateAsync(string spoolPrinterName);
	}
}
