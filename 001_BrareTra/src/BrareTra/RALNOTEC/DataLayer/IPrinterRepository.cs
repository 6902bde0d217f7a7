using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
   /// <summary>
   /// Stores physical printers and finds them by id, by connection details, or in lists; companyId
   /// defaults to 1.
   /// </summary>
   public interface IPrinterRepository
   {
       Printer Get(int printerId, bool deepLoad = false);

       /// <summary>
       /// Gets the Direct IP printer, with a specific Port number, and specific MAC Address.
       /// This function will return the single Best-Match Direct IP Printer, or null.
       /// Direct IP printers should be identified by MAC address, therefore by checking
       /// the MAC address combined with the IP port, you can find the specific device.
       /// </summary>
       /// <param name="macAddress"></param>
       /// <param name="ipport"></param>
       /// <param name="companyId"></param>
       /// <param name="deepLoad"></param>
       /// <returns></returns>
       Printer GetDirectIPPrinterByMACAndPort(string macAddress, int ipport, int companyId = 1, bool deepLoad = false);

       /// <summary>
       /// Gets a Direct IP Printer that has no MAC Address assigned, by checking for the best-match host IP Address
       /// and IP Port number. It is a requirement that the printer have no specific MAC address, therefore the
       /// MAC address is not part of the search criteria. This function will return the single Best-Match Direct IP
       /// Printer or null.
       /// </summary>
       /// <param name="host"></param>
       /// <param name="ipport"></param>
       /// <param name="companyId"></param>
       /// <param name="deepLoad"></param>
       /// <returns></returns>
       Printer GetDirectIPPrinterByHostAndPortNoMAC(string host, int ipport, int companyId = 1, bool deepLoad = false);

       /// <summary>
       /// Gets the Direct IP Printer of the specified host and port that was modified most recently. This looks for
       /// all Direct IP Printers with the specified host and port, regardless of MAC address. The result returned
       /// is the single Direct IP Printer that was modified most recently, or null if none exists.
       /// </summary>
       /// <param name="host"></param>
       /// <param name="ipport"></param>
       /// <param name="companyId"></param>
       /// <param name="deepLoad"></param>
       /// <returns></returns>
       Printer GetDirectIPPrinterByHostAndPortLatest(string host, int ipport, int companyId = 1, bool deepLoad = false);

       /// <summary>
       /// Identifies a Virtual Printer, which is a printer with the same name as the device name - not a PDF or XPS port though.
       /// If no printer exists, null is returned.
       /// </summary>
       /// <param name="deviceName"></param>
       /// <param name="companyId"></param>
       /// <param name="deepLoad"></param>
       /// <returns></returns>
       Printer GetVirtualPrinter(string deviceName, string port, int companyId = 1, bool deepLoad = false);

       /// <summary>
       /// Identifies an existing printer by finding a printer with the specified port and connection type,
       /// but ONLY if it is the only printer with that port. If more than one printer has the same port, this
       /// method returns null, because there is no way to determine which printer should be returned without
       /// more information. Direct IP printers will never be returned because they should be identified by
       /// MAC address in most cases first.
       /// </summary>
       /// <param name="port"></param>
       /// <param name="connectType"></param>
       /// <param name="companyId"></param>
       /// <param name="deepLoad"></param>
       /// <returns></returns>
       Printer GetByPortUnique(string port, PAPrintConnectType connectType = PAPrintConnectType.Unknown, int companyId = 1, bool deepLoad = false);

       /// <summary>
       /// Identifies an existing printer by the specified port (based on the search criteria provided), and returns
       /// the printer that was modified most recently.
       /// </summary>
       /// <param name="port"></param>
       /// <param name="connectType"></param>
       /// <param name="companyId"></param>
       /// <param name="deepLoad"></param>
       /// <returns></returns>
       Printer GetByPortLatest(string port, PAPrintConnectType connectType = PAPrintConnectType.Unknown, int companyId = 1, bool deepLoad = false);

       /// <summary>
       /// Identifies an existing printer by UNC name, which includes both WSD and SPLUNC printers. This looks for
       /// the specific UNC name only (so "SERVER\PRINTERNAME" would return a different printer than "\\SERVER\PRINTERNAME").
       /// The pattern was matching both, that is why we can't use the same lookup for both of those types of connections.
       /// </summary>
       /// <param name="unc"></param>
       /// <param name="companyId"></param>
       /// <param name="deepLoad"></param>
       /// <returns></returns>
       Printer GetByUNC(string unc, int companyId = 1, bool deepLoad = false);

       /// <summary>
       /// Identifies an existing SPooler/Local printer by Printer Name, and Hostname to ensure that you don't get a printer
       /// with the same name from a different workstation.
       /// </summary>
       /// <param name="name"></param>
       /// <param name="host"></param>
       /// <param name="companyId"></param>
       /// <param name="deepLoad"></param>
       /// <returns></returns>
       Printer GetLocalPrinter(string name, string host, int companyId = 1, bool deepLoad = false);

       /// <summary>
       /// Returns a single printer as a list item instead of a full entity.
       /// </summary>
       PrinterListItem GetListItem(int printerId);

       /// <summary>
       /// totalCount is the full number of matches, not the size of the returned page.
       /// </summary>
       List<PrinterListItem> ListItemsForSearch(PrinterSearchCriteria criteria, PagingInfo pageInfo, out int totalCount);

       /// <summary>
       /// Lists printers that are not queues, filtered by text, one page at a time.
       /// </summary>
       List<PrinterListItem> ListItemsNonQueue(string filterText, PagingInfo pageInfo, out int totalCount);
       
       /// <summary>
       /// This function can be used to find which printers have device assignments that match a specified port, and is
       /// used for Direct IP device uploads to determine if a device exists to support DOST or Manual uploads.
       /// </summary>
       /// <param name="portFilter"></param>
       /// <returns></returns>
       List<Printer> ListForDeviceUpload(string portFilter, bool deepLoad = false, int companyId = 1);

       List<Printer> ListAll(bool deepLoad = false, int companyId = 1);

       /// <summary>
       /// Lists printers that have jobs since the given time.
       /// </summary>
       List<Printer> ListHasJobs(DateTime hasJobsSince, bool deepLoad = false, int companyId = 1);

       /// <summary>
       /// Lists the matches found by auto matching, which AutoMerge in the service can use.
       /// </summary>
       List<PrinterMatch> ListAutoMatches();

       /// <summary>
       /// Lists the logical printers that point at a physical device.
       /// </summary>
       List<LogicalPrinter> ListLogicalPrinterByPhysicalDeviceId(int physicalId);

       void Create(Printer toCreate);

       void Update(Printer toUpdate);

       void Delete(int printerId);

       /// <summary>
       /// lastJobTime and costs are optional; when they are null the shown code gives no value to
       /// use in their place.
       /// </summary>
       void UpdateLastJob(int printerId, DateTime? lastJobTime = null, JobCostDrivers costs = null);

       void AddToGroup(int printerId, int groupId);

       void RemoveFromGroup(int printerId, int groupId);

       /// <summary>
       /// Merges one printer into another; mergeType controls how the merge is done.
       /// </summary>
       void Merge(int mergeFromPrinterId, int mergeToPrinterId, PAPrintMergeType mergeType);

       /// <summary>
       /// Counts the printers that use a print profile, which the profile service reports.
       /// </summary>
       int CountPrintersInProfile(int profileId);

       bool PrinterHasJobs(int printerId);
       
       /// <summary>
       /// Reports whether the printer backs a queue.
       /// </summary>
       bool PrinterBelongsToQueue(int printerId);

       bool Exists(int printerId);

       List<Printer> ListAllLocalPrinters();

       /// <summary>
       /// Loads only the local printers whose ids are in the given list.
       /// </summary>
       List<Printer> ListSelectLocalPrinters(List<int> ids);

    }
}
