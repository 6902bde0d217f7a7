/*
 * Static helpers for printers. One fetches a spool printer's details from a web API by spool name.
 * The other validates a Printer before saving it through IPrinterService: it requires a spool
 * name, rejects single quotes, requires the spool name to be unique, and fills in a blank display
 * name. The printer is saved only when no error was recorded.
 */
using Newtonsoft.Json;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using System;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ClientServices
{
    public abstract class PrinterHelper
    {
        private static PrinterHelper _singleton;

        public static async Task<SpoolPrinter> GetSpoolInfoForQueueAsync(IWebApiServiceFactory factory, bool remoteRequest, string servicesUrl, string spoolName)
        {
            // The spool name is placed into the query string as given.
            var printerResponse = await factory.GetItemByQuery<APIResult<SpoolPrinter>>(remoteRequest, servicesUrl, "GetSpoolPrinter", String.Format("/DeviceSpool?spoolName={0}", spoolName));
            // Returns null both when the API reports failure and when it succeeds with no payload.
            if (printerResponse.Success && printerResponse.Payload != null)
            {
                return printerResponse.Payload;
            }
            return null;
        }

        public static ValidateResult UpdateCreatePrinter(Printer printer, IPrinterService printerService)
        {
            ValidateResult result = new ValidateResult();

            if (String.IsNullOrWhiteSpace(printer.SpoolName))
            {
                result.AddError("general", "a Spoolname is required.");
            }

            // Each of the three fields is checked, and this runs even when the spool name is
            // already missing.
            if (SqlServerAnsi.Match(printer.SpoolName) || SqlServerAnsi.Match(printer.Name) || SqlServerAnsi.Match(printer.Location))
            {
                result.AddError("general", "Values cannot contain this character ['],  single quote.");
            }

            //Check for existing printer that is not the current printer
            var searchPrinter = printerService.GetItem(p => p.SpoolName == printer.SpoolName && p.PrinterId != printer.PrinterId);
            if (searchPrinter != null)
            {
                result.AddError("SpoolName", "A printer exists with this Spoolname in the database, Cannot Save.");
            }

            // Example: Name blank, SpoolName "Q1", PrintQueueFriendlyName empty gives Name "Q1";
            // with a friendly name it becomes the name instead. The printer is changed here even
            // if errors above stop the save.
            if (String.IsNullOrWhiteSpace(printer.Name))
            {
                if (!String.IsNullOrWhiteSpace(printer.SpoolName))
                {
                    if(printer.PrintQueueFriendlyName != null && printer.PrintQueueFriendlyName.Length > 0)
                    {
                        printer.Name = printer.PrintQueueFriendlyName;
                    }
                    else
                    {
                        printer.Name = printer.SpoolName;
                    }
                }
                else
                {
                    result.AddError("general", "a name or Spoolname is required.");
                }
            }

            if (result.IsValid)
            {
                printerService.UpdateCreatePrinter(printer);
            }
            return result;
        }
    }
}
