/*
 * Reads the local Windows spool printers from the read context, either all of them with their
 * physical printer loaded, or only those whose ids are in a given list.
 */
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using System.Data.Entity;
using BrareTra.RALNOTEC.AppLayer;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal partial class PrinterRepository
    {
        ///<summary>
        /// Lists all local printers
        ///</summary>
        public List<Printer> ListAllLocalPrinters()
        {
            // Include loads each printer's PhysicalPrinter in the same query, so callers can read
            // it without another round trip.
            var printers = ContextRead.Printers
                .Where(p => p.PAPrintConnectTypeId == PAPrintConnectedTypeIDs.LocalWinSpool)
                .Include(p => p.PhysicalPrinter)
                .ToList();

            return printers;
        }

        ///<summary>
        /// Lists local printers for the cost estimation wizard
        ///</summary>
        public List<Printer> ListSelectLocalPrinters(List<int> ids)
        {
            // Unlike ListAllLocalPrinters, PhysicalPrinter is not included here, and an empty ids
            // list returns no printers.
            var printers = ContextRead.Printers
            .Where(p =>
                p.PAPrintConnectTypeId == PAPrintConnectedTypeIDs.LocalWinSpool &&
                ids.Contains(p.PrinterId))
            .ToList();

            return printers;
        }
    }
}
