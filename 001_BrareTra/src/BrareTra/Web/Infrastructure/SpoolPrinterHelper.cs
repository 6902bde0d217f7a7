/*
 * Links a printer reported by a spooler's web API to the printers stored here.
 * MatchToDataPrinterAsync validates the optional LogicalPrinter and asks GetSpoolInfoAsync for the
 * spooler's printer. If the spooler has none, it creates a match for the logical printer.
 * Otherwise it looks up the stored DataPrinter by machine and printer name and updates it.
 * GetSpoolInfoAsync turns any failed client call into null, and that null is what the matching
 * branches on.
 */
namespace BrareTra.Web.Infrastructure
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using BrareTra.RALNOTEC.ClientServices;
    using Ninject;
    using BrareTra.RALNOTEC.DataLayer;
    using Reporting.Helpers;
    using BrareTra.RALNOTEC.Logging;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web.ViewModels.Queue;

    public class SpoolPrinterHelper
    {
        private IPrinterService _printerService;
        private IWebApiServiceFactory _webApiService;
        private static SpoolPrinterHelper _printerHelperInstance;

        /// <summary>
        /// Resolves both services from the Ninject kernel with TryGet, which yields null instead of
        /// throwing when a service cannot be resolved.
        /// </summary>
        public SpoolPrinterHelper()
        {
            _printerService = NinjectWebCommon.Kernel.TryGet<IPrinterService>();
            _webApiService = NinjectWebCommon.Kernel.TryGet<IWebApiServiceFactory>();
        }

        public SpoolPrinterHelper(IPrinterService printerService, IWebApiServiceFactory webApiService)
        {
            _printerService = printerService;
            _webApiService = webApiService;
        }


        /// <summary>
        /// Attempts to match Spool printer to a printer in BrareTra
        /// </summary>
        /// <param name="serverUrl">Spooler URL</param>
        /// <param name="spoolPrinter">Spool printer name</param>
        /// <param name="logicalPrinter">(Optional) LogicalPrinter to set matches to if match not found.</param>
        /// <returns>Result of the match, holding the DataPrinter if matched</returns>
        public async Task<MatchPrinterResult> MatchToDataPrinterAsync(string serverUrl, string spoolPrinter, LogicalPrinter logicalPrinter = null)
        {

            // Without a logical printer there is nothing to validate. With one, only its first
            // validation message is reported, and no spooler call is made.
            string validateMessage = logicalPrinter != null ? logicalPrinter.Validate().FirstOrDefault() : null;

            if (validateMessage != null)
            {
                return new MatchPrinterResult()
                {
                    Success = false,
                    Message = validateMessage
                };
            }

            // ConfigureAwait(false) lets the rest of the method continue without the request's
            // synchronization context.
            var spoolPrinterInfo = await GetSpoolInfoAsync(serverUrl, spoolPrinter).ConfigureAwait(false);
            

            if (spoolPrinterInfo == null)
            {//Spool printer not on machine
                // When the spooler does not know the printer, a logical printer gets a new
                // PrinterId linked to it instead; without a logical printer the match fails.
                if (logicalPrinter != null)
                {
                    //Create id and match to printer
                    var newPrinterId = new PrinterId { LogicalPrinterId = logicalPrinter.Id };
                    _printerService.LinkPrinter(logicalPrinter, newPrinterId);
                    logicalPrinter.Matched = true;
                    // Save is called only after both the link and the Matched flag are set.
                    _printerService.Save();

                    return new MatchPrinterResult
                    {
                        Success = true,
                        Message = "Printer " + logicalPrinter.Name + " has been created and matched to " + spoolPrinter
                    };
                }
                else
                {
                    return new MatchPrinterResult()
                    {
                        Success = false,
                        Message = "Match printer could not find Spool printer at the given address"
                    };
                }

            }
            else
            {
                // The stored printer is found by the spooler's machine name and printer name;
                // logicalPrinter, which may be null, is passed on to UpdatePrinter.
                DataPrinter retVal = _printerService.GetDataPrinter(spoolPrinterInfo.MachineName, spoolPrinterInfo.Name);
                retVal = _printerService.UpdatePrinter(retVal, logicalPrinter);
                
                return new MatchPrinterResult()
                {
                    Success = true,
                    Message = "Printer found",
                    Printer = retVal
                };
            }
        }

        /// <summary>
        /// Retrieves printer from spool by name
        /// </summary>
        /// <param name="serverUrl">Spooler URL</param>
        /// <param name="printerSpoolName">Printer name in spooler</param>
        /// <returns>SpoolPrinter if found, else null.</returns>
        public async Task<SpoolPrinter> GetSpoolInfoAsync(string serverUrl, string printerSpoolName)
        {
            var retVal = await _webApiService.TryCreateClient(serverUrl)
                .AwaitAttempt(client => client.GetPrinterAsync(printerSpoolName), new SpoolPrinter()).ConfigureAwait(false);

            // A failed attempt gives null, not the empty SpoolPrinter handed to AwaitAttempt, so
            // callers test for null.
            if (retVal.Success)
            {
                return retVal.Result;
            }
            else
            {
                return null;
            }

        }

        
        
    }
}
