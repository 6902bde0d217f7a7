using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;


namespace BrareTra.RALNOTEC.DataLayer
{
   /// <summary>
   /// Service layer for physical and logical printers, matching and merging; writes return a
   /// ValidateResult.
   /// </summary>
   public interface IPrinterService
   {
       /// <summary>
       /// Returns a physical printer based on printer id
       /// </summary>
       /// <param name="id"></param>
       /// <returns></returns>
       Printer GetPrinterById(int id);

       /// <summary>The printer (GetPrinterById), as the printers screen asks for it.</summary>
       Printer Get(int id);

       /// <summary>
       /// The printer as the admin site names it: its share path (\\host\name), or its name when no host is known.
       /// </summary>
       string GetPrinterDisplayName(Printer printer);

       PrinterListItem GetPrinterAsListItem(int id);

       /// <summary>
       /// Returns a logical printer based on printer Id
       /// </summary>
       /// <param name="id"></param>
       /// <returns></returns>
       LogicalPrinter GetLogicalPrinterById(int id);

       List<LogicalPrinter> ListLogicalPrinterByPhysicalDeviceId(int id);

       /// <summary>
       /// numberOfPrinters is the full number of matches, not the size of the returned page.
       /// </summary>
       List<PrinterListItem> Search(PrinterSearchCriteria criteria, PagingInfo pageInfo, out int numberOfPrinters);

       /// <summary>
       /// The company's printers whose names hold the term, the pager's page of them; its TotalItems set.
       /// </summary>
       List<PrinterListItem> ListPrintersForTypeahead(int companyId, PagingInfo pager, string searchTerm);

       List<PrinterListItem> FilterNonQueue(string filterText, PagingInfo pageInfo, out int totalCount);

       /// <summary>
       /// The status the print server of the queue reports for the queue's printer.
       /// </summary>
       System.Threading.Tasks.Task<APIResult<ClientServices.SpoolPrinterStatus>> QuerySpoolerStatusAsync(int queueId);

       /// <summary>
       /// The printers each print server reports, by server id; null for a server that can't be reached.
       /// </summary>
       System.Threading.Tasks.Task<Dictionary<int, List<ClientServices.SpoolPrinter>>> QueryMultipleSpoolerStatusesAsync(List<int> serverIds);

       /// <summary>
       /// The shared printers of the print server whose name, share or port holds the search text,
       /// take of them (0: all) after skip; null when the server doesn't answer.
       /// </summary>
       System.Threading.Tasks.Task<APIResult<ClientServices.SpoolPrinterSearchResult>> SearchAsync(ApiServer server, object userSettings, string search, int skip, int take);

       /// <summary>
       /// The name a print server's printer is shown by: its name, and its share name when it is
       /// shared under another one.
       /// </summary>
       string CreateDisplayName(ClientServices.SpoolPrinter spool);

       /// <summary>Whether a server of that queue type (ApiServer.QueueType) holds mobile print queues.</summary>
       bool IsQueueTypeMobile(int queueType);

       /// <summary>The printers installed on the spooler of the server of that host name (or address).</summary>
       List<ClientServices.SpoolPrinter> RetrieveInstalledSpoolers(string serverName, int timeout);

       /// <summary>
       /// Searches and returns device list items instead of printer list items.
       /// </summary>
       List<DeviceListItem> SearchDevices(PrinterSearchCriteria criteria, PagingInfo pageInfo, out int totalCount);

       /// <summary>
       /// Finds an existing printer that matches the one given; it does not create one.
       /// </summary>
       Printer FindExistingPrinter(Printer printerToMatch, bool deepLoad = false);

       /// <summary>
       /// printerToMatch is passed by ref, so the caller may get back the matched or newly created
       /// printer in its place.
       /// </summary>
       ValidateResult MatchCreatePrinter(ref Printer printerToMatch, bool deepLoad = false);

       /// <summary>
       /// Identifies the specified Physical Device (Spooler, Direct IP, and existing Virtual printer), or creates a new Virtual printer with no possible route
       /// and the same "Name" as the Output Device Name, if it doesn't exist.
       /// Then identifies the specified Queue based on the information provided by the Logical Printer.
       /// If the Queue doesn't exist, it creates one with the same name as the share - then updates the physical printer if no
       /// route is defined, so that the queue is to be somewhere other than online (a route can't be created because the queue is
       /// offline).
       /// </summary>
       /// <param name="printerToMatch"></param>
       /// <param name="logicalInfo"></param>
       /// <param name="logicalPrinter"></param>
       /// <param name="deepLoad"></param>
       /// <returns></returns>
       ValidateResult MatchCreatePrinter(ref Printer printerToMatch, LogicalPrinterInfo logicalInfo, ref LogicalPrinter logicalPrinter, bool deepLoad = false);
       
       /// <summary>
       /// Returns the best match queue for linking the provided physical and logical printer based on route notation and matching port 
       /// (Share names seem to be hit and miss!)
       /// </summary>
       /// <param name="physicalPrinter"></param>
       /// <param name="logicalPrinter"></param>
       /// <returns></returns>
       Queue GetMatchingQueue(Printer physicalPrinter, LogicalPrinter logicalPrinter);

       /// <summary>
       /// validate defaults to true; passing false skips validation before the printer is created.
       /// </summary>
       ValidateResult Create(Printer printer, bool validate = true);

       /// <summary>Creates the printer (Create); the result's Data is the printer.</summary>
       ValidateResult<Printer> Add(Printer printer);

       ValidateResult AddToGroup(int id, int groupId);

       ValidateResult Update(Printer printer);

       void SetLastJobTime(int id);

       ValidateResult Delete(int id);

       /// <summary>Deletes the printer (Delete), as the printers screen asks for it.</summary>
       ValidateResult Remove(int id);

       ValidateResult DeleteLogical(int id);

       ValidateResult RemoveFromGroup(int id, int groupId);

       /// <summary>
       /// Merges the printer with its automatic matches.
       /// </summary>
       void AutoMerge(Printer printer);

       /// <summary>
       /// Stores the printer's match rules; with runAutoMerge, merges the printers they match into it.
       /// </summary>
       ValidateResult UpdatePrinterMatching(int id, PrinterMatch match, bool runAutoMerge);

       /// <summary>
       /// How closely the second printer matches the first, in percent: of the name, host, port, model and
       /// MAC address either holds, the share both hold alike.
       /// </summary>
       int GetPrinterMatchAccuracy(int printerId, int otherPrinterId);

       /// <summary>
       /// Merges the second printer into the first (its jobs and queues move to the first).
       /// </summary>
       ValidateResult MergePrinters(int printerId, int otherPrinterId);

       /// <summary>
       /// A printer with no match rules learns them from itself (its name and host), so reported printers
       /// of that name and host are recognised as it.
       /// </summary>
       void LearningUpdatePrinter(int id);

       /// <summary>
       /// The printers the printer's match rules match take its print profile.
       /// </summary>
       void LearningUpdatePrinterProfile(int id);

       /// <summary>
       /// The stored printer takes the changed field an inline edit carries (its colour matching quality).
       /// </summary>
       ValidateResult Update(int id, Printer changes);

       /// <summary>
       /// A page of the printers Search finds for the paging's term (criteria null: any profile and
       /// connection), with their devices.
       /// </summary>
       PrinterDeviceList List(PrinterSearchCriteria criteria, PagingInfo paging);

       void MergePrinter(int mergeFromDeviceId, int mergeToDeviceId, PAPrintMergeType mergeType);

       /// <summary>
       /// Builds the list of local device ids that match the device filter.
       /// </summary>
       DMLocalDeviceIdList LocalPrinterIdList(string deviceFilter);

       /// <summary>
       /// Returns local device information for the given ids.
       /// </summary>
       DMLocalDeviceInfoList GetLocalDeviceInfoList(int[] ids);

       /// <summary>
       /// The site's local printers of the given ids (LocalDeviceController, for the Torvibex hub).
       /// </summary>
       DMLocalDeviceInfoList GetLocalDeviceInfoForSiteByIds(System.Guid guidSite, int[] ids);
    }
}
