/*
 * Maps the server's printer rows one-to-one onto IDMLocalPrinter records. Each record gets the
 * printer's identity, model, location, and its black and white and colour impression and sheet
 * counts.
 */
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.IDMIntegration
{
    /// <summary>
    /// Turns the printers the server knows into the IDM's device records (identity, model and the
    /// printers' page counters).
    /// </summary>
    internal class PrintersAbstractedGenerator
    {
        private readonly BrareTraEntities _context;

        public PrintersAbstractedGenerator(BrareTraEntities context)
        {
            _context = context;
        }

        public List<IDMLocalPrinter> ConvertModelToPrinterList(List<Printer> printers)
        {
            // Each record is keyed by printer name, and the connection type enum is stored as its
            // int value. Order and count follow the input list, so an empty list gives an empty
            // list.
            return printers.Select(p => new IDMLocalPrinter
            {
                PrinterKey = p.Name,
                AssetNumber = p.AssetNumber,
                ConnectionType = (int)p.ConnectionType,
                ColorDevice = p.ColorDevice,
                ManufacturerModel = p.ManufacturerModel,
                ImpressionCountBW = p.ImpressionCountBW,
                ImpressionCountColor = p.ImpressionCountColor,
                SheetCountBW = p.SheetCountBW,
                SheetCountColor = p.SheetCountColor,
                Location = p.Location
            }).ToList();
        }
    }
}
