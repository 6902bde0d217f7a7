/*
 * Result of a spool printer search, pairing a total count with a list of SpoolPrinter items.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
    using BrareTra.RALNOTEC.Models;
	using System.Collections.Generic;
    public class SpoolPrinterSearchResult
    {
        public int TotalResultCount { get; set; }
        public List<SpoolPrinter> PageResults { get; set; }
    }
}
