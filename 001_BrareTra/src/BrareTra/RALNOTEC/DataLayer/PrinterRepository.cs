using NLog;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Configuration;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper.QueryableExtensions;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal partial class PrinterRepository : BaseRepository<Printer>, IPrinterRepository
    {
        /// <summary>
        /// One logger shared by every instance of the repository; used only to report a missing
        /// printer in UpdateLastJob.
        /// </summary>
        private static readonly ILogger LOG = LogManager.GetCurrentClassLogger();

        ///<summary>
        /// Gets a printer from the database by PrinterID
        /// This is used on the Edit form and for automatching
        ///</summary>
        public Printer Get(int printerId, bool deepLoad = false)
        {
            // Reads from the read context without tracking, so the returned entity is detached and
            // changes to it are not saved by this repository's context. Returns null when no
            // printer has the id.
            var printer = ContextRead.Printers
                            .AddDeepLoad(deepLoad)
                            .AsNoTracking()
                            .FirstOrDefault(p => p.PrinterId == printerId);

            return printer;
        }

        ///<summary>
        /// Gets all printers from the database
        /// Now read from the secondary database
        ///</summary>
        public List<Printer> ListAll(bool deepLoad = false, int companyId = 1)
        {
            // Leaves out DirectIP printers and the two placeholder ports, the same exclusions
            // BuildSaveablePrinterViewQuery applies. The companyId argument is not used in the
            // query.
            var printers = ContextRead.Printers
                .Where(p => p.Port != DirectIPSettings.IpHostPlaceholder &&
                            p.PAPrintConnectTypeId != (int)PAPrintConnectType.DirectIP &&
                            p.Port != DirectIPSettings.IpHttpPlaceholder)
                .AddDeepLoad(deepLoad)
                .AsNoTracking()
                .ToList();

            return printers;
        }

        ///<summary>
        /// Gets all printers from the database
        /// port filter can be an empty string
        /// Now read from the secondary database
        /// added  ContextRead.Printers.Where(p => p.DeviceTypeId == Models.DeviceTypes.PHYSICAL) to cut down on duplicate errors in the match screens
        ///</summary>
        public List<Printer> ListForDeviceUpload(string portFilter, bool deepLoad = false, int companyId = 1)
        {
            // StartsWith with an empty filter matches every port, so an empty string lists all
            // physical printers. Only PHYSICAL device types are returned.
            var printers = ContextRead.Printers
                .Where(p => p.Port.StartsWith(portFilter) && p.DeviceTypeId == Models.DeviceTypes.PHYSICAL)
                .AddDeepLoad(deepLoad)
                .AsNoTracking()
                .ToList();

            return printers;
        }

        ///<summary>
        /// Gets all printers from the database
        /// The search criteria determines how much they are loaded
        ///</summary>
        public List<PrinterListItem> ListItemsForSearch(PrinterSearchCriteria printerSearchCriteria, PagingInfo pageInfo, out int totalCount)
        {
            List<PrinterListItem> printerListItems;

            // Execute a half-baked query
            // this is a light query with only the data we need for the list,
            // we enrich it after, and we choose active entities over logical entities
            var lightQuery = BuildPrinterViewQueryForSearch(printerSearchCriteria);
            // The total is counted over the light query before paging, so it reflects every match
            // and not only the requested page.
            totalCount = lightQuery.Count();

            // Now we get the ids of the printers on the requested page
            var printerIds = lightQuery
                .OrderByAndPaginate(pageInfo)
                .Select(pv => pv.PhysicalId != null ? (int)pv.PhysicalId : (int)pv.PrinterId)
                .Distinct()
                .ToList();

            // then we load the enriched list items for those printers
            var printerQuery = BuildEnrichedPrinterViewQuery(printerSearchCriteria.InPlaceAssetsOnly, ContextRead.Printers)
                .ProjectTo<PrinterListItem>();
            // A physical printer and its logicals can map to the same id, so Distinct keeps one
            // entry per id. The page is then ordered again here because Contains does not keep the
            // order of printerIds.
            printerListItems = printerQuery
                .Where(pv => printerIds.Contains(pv.PrinterId))
                .AsNoTracking()
                .ToList()
                .OrderBy(pv => printerIds.IndexOf(pv.PrinterId))
                .ToList();

            return printerListItems;
        }

        ///<summary>
        /// Gets a single printer list item
        ///</summary>
        public PrinterListItem GetListItem(int printerId)
        {
            // Built with inPlaceAssetsOnly false, so a printer that is not an in-place asset is
            // still found. Returns null for an id that is excluded by the saveable filter or does
            // not exist.
            PrinterListItem printerListItem = BuildEnrichedPrinterViewQuery(false, ContextRead.Printers)
                .ProjectTo<PrinterListItem>()
                .FirstOrDefault(pv => pv.PrinterId == printerId);

            return printerListItem;
        }

        ///<summary>
        /// Gets a list of non-queue printers for use inside the queue printer picker
        /// filter by display physical or logical
        ///</summary>
        public List<PrinterListItem> ListItemsNonQueue(string filterText, PagingInfo pageInfo, out int totalCount)
        {
            // The raw filterText is checked for null as well as the normalized text for empty;
            // either one turns the text filter off.
            var normalizedFilterText = SpecialCodes.Normalize(filterText);

            // Any printer whose id appears as a queue's PrinterId is excluded, so queues never
            // appear in their own picker.
            IQueryable<PrinterListItem> printerlistItems = ContextRead.Printers
                .Where(p =>
                    !ContextRead.Queues.Any(q => q.PrinterId == p.PrinterId) && // filter out the queues
                    (
                        filterText == null || normalizedFilterText == "" || // filter on text if entered
                        p.MetaData_Normal.Value.Contains(normalizedFilterText) ? true : false
                    )
                )
                .ProjectTo<PrinterListItem>();

            // Counted before paging so the pager sees the full number of matches.
            totalCount = printerlistItems.Count();

            return printerlistItems
                .OrderByAndPaginate(pageInfo)
                .ToList();
        }

        ///<summary>
        /// Gets physical printers for use in estimated print job costs report by location
        ///</summary>
        public List<Printer> ListHasJobs(DateTime hasJobsSince, bool deepLoad = false, int companyId = 1)
        {
            // Jobs with a future JobTime are left out by the upper bound of DateTime.Now. Grouping
            // by PrinterId yields each printer id once.
            var result = ContextRead.Jobs
                .Where(j =>
                    j.JobTime >= hasJobsSince &&
                    j.JobTime <= DateTime.Now &&
                    j.PrinterId != null
                )
                .GroupBy(j => j.PrinterId)
                .Select(j => j.Key)
                .ToList();

            // The id list is sent to the database as an IN list, so its size grows with the number
            // of printers that have jobs.
            var printers = ContextRead.Printers.Where(p => result.Contains(p.PrinterId))
                .AddDeepLoad(deepLoad)
                .AsNoTracking()
                .ToList();

            return printers;
        }

        ///<summary>Gets a printer from the database by MAC address and the port.
        ///</summary>
        public Printer GetDirectIPPrinterByMACAndPort(string macAddress, int ipport, int companyId = 1, bool deepLoad = false)
        {
            // If several printers share the MAC address and port, FirstOrDefault picks one with no
            // defined order.
            var printer = ContextRead.Printers
                            .AddDeepLoad(deepLoad)
                            .AsNoTracking()
                            .FirstOrDefault(p => p.MacAddress == macAddress && p.IPPort == ipport);

            // Tweaking the payload. I wonder if we could just set the port value at the time of creation instead of doing a
            // weird pass through here? Very confusing.
            if (printer != null)
            {
                // Port is overwritten on the detached entity only, to the HTTP placeholder when
                // IPPort equals the HTTP printer port and to the host placeholder otherwise; a
                // null IPPort counts as 0. Nothing is written back to the database.
                printer.Port = printer.IPPort.GetValueOrDefault() == DirectIPSettings.PrinterPortHTTP
                    ? DirectIPSettings.IpHttpPlaceholder
                    : DirectIPSettings.IpHostPlaceholder;
            }

            return printer;
        }

        public Printer GetLocalPrinter(string deviceName, string host, int companyId = 1, bool deepLoad = false)
        {
            // Matches on connect type, label and host together; a label that is the same on two
            // hosts gives two different printers.
            var printer = ContextRead.Printers
                            .AddDeepLoad(deepLoad)
                            .AsNoTracking()
                            .FirstOrDefault(p => p.PAPrintConnectTypeId == (int)PAPrintConnectType.LocalWinSpool
                                        && p.Label == deviceName && p.Host == host);

            return printer;
        }

        public Printer GetVirtualPrinter(string deviceName, string port, int companyId = 1, bool deepLoad = false)
        {
            // Virtual printers are told apart by port instead of host.
            var printer = ContextRead.Printers
                            .AddDeepLoad(deepLoad)
                            .AsNoTracking()
                            .FirstOrDefault(p => p.PAPrintConnectTypeId == (int)PAPrintConnectType.LocalVirtualPort
                                        && p.Label == deviceName && p.Port == port);

            return printer;
        }

        ///<summary>
        /// Gets a printer from the database by host and the port.
        /// No MAC address being used - print shop / foxit primarily
        ///</summary>
        public Printer GetDirectIPPrinterByHostAndPortLatest(string host, int ipport, int companyId = 1, bool deepLoad = false)
        {
            // Printers labelled ANONYMOUS are skipped, and so are those whose physical printer has
            // neither a serial nor an asset number.
            const string AnonymousLabel = "ANONYMOUS";
            // The highest PrinterId wins, so the newest matching printer is returned.
            var printer = ContextRead.Printers
                .Where(p => p.Host == host && p.IPPort == ipport &&
                      !p.Label.Equals(AnonymousLabel) &&
                      (p.PhysicalPrinter.DeviceSerialNumberNormalized != null || p.PhysicalPrinter.DeviceAssetNumberNormalized != null))
                .OrderByDescending(p => p.PrinterId)
                .AddDeepLoad(deepLoad)
                .AsNoTracking()
                .FirstOrDefault();

            // Tweaking the payload. I wonder if we could just set the port value at the time of creation instead of doing a
            // weird pass through here? Very confusing.
            if (printer != null)
            {
                printer.Port = printer.IPPort.GetValueOrDefault() == DirectIPSettings.PrinterPortHTTP
                    ? DirectIPSettings.IpHttpPlaceholder
                    : DirectIPSettings.IpHostPlaceholder;
            }
            return printer;
        }

        ///<summary>
        /// Gets a printer from the database by host and the port.
        /// No MAC address being used - print shop / foxit primarily
        /// This gets the latest printer regardless of whether it has an asset or serial tagged to it (used only for auto-matching)
        ///</summary>
        public Printer GetDirectIPPrinterByHostAndPortNoMAC(string host, int ipport, int companyId = 1, bool deepLoad = false)
        {
            // Unlike GetDirectIPPrinterByHostAndPortLatest, there is no label or serial/asset
            // filter, so any newest printer on the host and port matches.
            var printer = ContextRead.Printers
                .Where(p => p.Host == host && p.IPPort == ipport)
                .OrderByDescending(p => p.PrinterId)
                .AddDeepLoad(deepLoad)
                .AsNoTracking()
                .FirstOrDefault();

            // Tweaking the payload. I wonder if we could just set the port value at the time of creation instead of doing a
            // weird pass through here? Very confusing.
            if (printer != null)
            {
                printer.Port = printer.IPPort.GetValueOrDefault() == DirectIPSettings.PrinterPortHTTP
                    ? DirectIPSettings.IpHttpPlaceholder
                    : DirectIPSettings.IpHostPlaceholder;
            }
            return printer;
        }

        ///<summary>
        /// Gets a printer from the database by exact port match (for smart matching).
        /// The latest printer is guaranteed to have a PhysicalPrinterId, with or without a MAC address.
        /// Filter has been updated to use only connection type "Unknown". Currently applicable to Docushare printers.
        ///</summary>
        public Printer GetByPortLatest(string port, PAPrintConnectType connectType = PAPrintConnectType.Unknown, int companyId = 1, bool deepLoad = false)
        {
            // * InvariantCultureIgnoreCase could be a performance problem
            var printer = ContextRead.Printers
                .Where(p => p.Port.Equals(port, StringComparison.InvariantCultureIgnoreCase) &&
                   p.PAPrintConnectTypeId == (int)connectType &&
                   (p.PhysicalPrinter.DeviceSerialNumberNormalized != null || p.PhysicalPrinter.DeviceAssetNumberNormalized != null || p.PhysicalPrinter.MacAddress != null))
                .OrderByDescending(p => p.PrinterId)
                .AddDeepLoad(deepLoad)
                .AsNoTracking()
                .FirstOrDefault();

            // Null when no printer on the port has a serial, asset or MAC address on its physical
            // printer.
            return printer;
        }

        ///<summary>
        /// Gets a printer from the database by exact port match (for unit pricing).
        /// The printer must have a PhysicalPrinterId, but the PhysicalPrinter can lack a MAC address and not match unit pricing.
        /// Similar to GetByPortLatest, but filter on DeviceMacNormalized instead of MacAddress.
        ///</summary>
        public Printer GetByPortUnique(string port, PAPrintConnectType connectType = PAPrintConnectType.Unknown, int companyId = 1, bool deepLoad = false)
        {
            // * InvariantCultureIgnoreCase could be a performance problem
            var printer = ContextRead.Printers
                .Where(p => p.Port.Equals(port, StringComparison.InvariantCultureIgnoreCase) &&
                   p.PAPrintConnectTypeId == (int)connectType && p.PhysicalPrinter.DeviceMacNormalized != null)
                .OrderByDescending(p => p.PrinterId)
                .AddDeepLoad(deepLoad)
                .AsNoTracking()
                .FirstOrDefault();

            // Requires DeviceMacNormalized, which GetByPortLatest does not; a printer found by
            // that method may be missing here.
            return printer;
        }

        ///<summary>Gets a printer from the database by its Universal Naming Convention path, i.e. \\{MachineName}\{DeviceName}.
        ///<example>\\PRINTERSERVER1\HP3191</example>
        ///</summary>
        public Printer GetByUNC(string unc, int companyId = 1, bool deepLoad = false)
        {
            // The Where and the FirstOrDefault predicate are the same condition; with several
            // printers on one UNC the pick has no defined order.
            var printer = ContextRead.Printers
                            .Where(p => p.UNC == unc)
                            .AddDeepLoad(deepLoad)
                            .AsNoTracking()
                            .FirstOrDefault(p => p.UNC == unc);

            return printer;
        }

        ///<summary>
        /// Creates a printer entity in the database
        ///</summary>
        public void Create(Printer toCreate)
        {

            // ports longer than 150 cannot be created
            if (toCreate.Port != null)
            {
                // Port is cut to 150 characters before saving so the insert does not fail on
                // length; the caller's entity is changed in place.
                toCreate.Port = toCreate.Port.Left(150);
            }

            // SaveChanges sets the generated PrinterId on toCreate.
            Context.Printers.Add(toCreate);
            Context.SaveChanges();
        }

        ///<summary>
        /// Deletes a printer entity in the database
        ///</summary>
        public void Delete(int printerId)
        {
            // Find checks the tracked entities before querying the database.
            var entityToDelete = Context.Printers.Find(printerId);

            if (entityToDelete == null)
            {
                // Deleting an id that does not exist throws instead of doing nothing.
                throw new PrinterDoesNotExistException(printerId);
            }

            Context.Printers.Remove(entityToDelete);
            Context.SaveChanges();
        }

        ///<summary>
        /// Saves a printer entity in the database. 
        ///</summary>
        public void Update(Printer toUpdate)
        {
            var printerFromDb = Context.Printers.Find(toUpdate.PrinterId);

            if (printerFromDb == null)
            {
                throw new PrinterDoesNotExistException(toUpdate.PrinterId);
            }

            // SetValues copies every scalar value, Port included, and the next steps then
            // overwrite Port with the truncated value.
            Context.Entry(printerFromDb).CurrentValues.SetValues(toUpdate);

            // ports longer than 150 cannot be updated
            int databaseMappedPortLength = 150;
            string truncatedPort;
            if (toUpdate.Port == null)
            {
                truncatedPort = null;
            }
            else
            {
                truncatedPort = toUpdate.Port.Left(databaseMappedPortLength);
            }
            // Null stays null; longer ports are cut to 150 characters, the same limit Create uses.
            printerFromDb.Port = truncatedPort;

            Context.SaveChanges();
        }

        ///<summary>
        /// Updates the last job in the queue for a given printer.
        /// Ironically this needs to run as quickly and non-destructively as possible
        /// in order to be efficient during big uploads, 
        /// if it fails we don't need this saved to the DB right away because a new upload will
        /// come along and try to save our precious cargo again
        ///
        /// costs' contents are not saved - it's there as an input so that the Printer can keep track of how
        /// much it's spending over time
        ///</summary>
        public void UpdateLastJob(int printerId, DateTime? lastJobTime, JobCostDrivers costs = null)
        {
            // Resolves "Object reference not set to an instance of an object" when upload will always insert
            // New printers are being auto-created with the
            // TemporaryPrinter = true property, we need to update these too
            int rowsAffected = UpdateLastJobTimeInternal(printerId, lastJobTime, true);

            // if no rows were affected then apparently the printer doesnt exist
            if (rowsAffected == 0)
            {
                // Update the printer with the same jobtime and we are done
                var printer = Context.Printers.Find(printerId);
                // Reaching here means the fast update touched no row and the printer cannot be
                // found either, so the failure is logged with the job time before being thrown.
                if (printer == null)
                {
                    var ex = new PrinterDoesNotExistException(printerId)
                    {
                        JobTime = lastJobTime
                    };

                    LOG.Error(ex);

                    throw ex;
                }
                // Falls back to a full entity update when the direct update affected no rows. The
                // costs argument is not used in this method.
                printer.LastJobTime = lastJobTime;
                Update(printer);
            }
        }

        ///<summary>
        /// Merges printers. The passed in PrinterID is merged INTO the 
        /// printer with matching criteria
        ///</summary>
        public void Merge(int mergeFromPrinterId, int mergeToPrinterId, PAPrintMergeType mergeType)
        {
            // Both procedures receive the same two parameters; the from-printer is merged into the
            // to-printer.
            var parameters = new[]
            {
                new System.Data.SqlClient.SqlParameter("@PrinterIdFrom", mergeFromPrinterId),
                new System.Data.SqlClient.SqlParameter("@PrinterIdTo", mergeToPrinterId),
            };

            switch (mergeType)
            {
                case PAPrintMergeType.Replace:
                    // ToList forces the procedure to run; the returned rows are thrown away.
                    Context.Database
                        .SqlQuery<PrinterMatch>("EXEC spReplacePrinter @PrinterIdFrom, @PrinterIdTo", parameters)
                        .ToList();
                    return;

                case PAPrintMergeType.SoftMerge:
                    Context.Database
                        .SqlQuery<PrinterMatch>("EXEC spSoftMergePrinter @PrinterIdFrom, @PrinterIdTo", parameters)
                        .ToList();
                    return;
            }

            // Any merge type other than Replace and SoftMerge ends here.
            throw new ArgumentOutOfRangeException();
        }

        ///<summary>
        /// Uses SQL to position a list of 'printer matches' that can be displayed to the user for auto 
        /// filtering
        ///</summary>
        public List<PrinterMatch> ListAutoMatches()
        {
            // Reads through the write context, not ContextRead.
            return Context.Database.SqlQuery<PrinterMatch>(@"EXEC spPrinterAutoMatch").ToList();
        }

        ///<summary>
        /// Counts the number of printers in a print profile.
        ///</summary>
        public int CountPrintersInProfile(int profileId)
        {
            int count = Context.Printers.Count(printer => printer.PrintProfileId == profileId);
            return count;
        }

        ///<summary>
        /// Checks if a printer has jobs... currently used in RemoveTonerCartridges and RemoveOperationalCosts
        ///</summary>
        public bool PrinterHasJobs(int printerId)
        {
            bool result = Context.Jobs.Any(job => job.PrinterId == printerId);
            return result;
        }

        ///<summary>
        /// Checks if a printer belongs to a queue
        ///</summary>
        public bool PrinterBelongsToQueue(int printerId)
        {
            bool result = Context.Queues.Any(queue => queue.PrinterId == printerId);
            return result;
        }

        ///<summary>
        /// Adds a printer to a group
        ///</summary>
        public void AddToGroup(int printerId, int groupId)
        {
            // Adding a pair that already exists relies on the database to reject or accept the
            // duplicate.
            PrinterGroup newPrinterGroup = new PrinterGroup()
            {
                PrinterId = printerId, GroupId = groupId
            };

            Context.PrinterGroups.Add(newPrinterGroup);
            Context.SaveChanges();
        }

        ///<summary>
        /// Removes printer from a group
        ///</summary>
        public void RemoveFromGroup(int printerId, int groupId)
        {
            PrinterGroup newPrinterGroup = new PrinterGroup()
            {
                PrinterId = printerId,
                GroupId = groupId
            };

            // Attaching a stub with only the key values lets the row be deleted without loading it
            // first; SaveChanges throws if no such row exists.
            Context.PrinterGroups.Attach(newPrinterGroup);
            Context.PrinterGroups.Remove(newPrinterGroup);
            Context.SaveChanges();
        }

        /// <summary>
        /// Loads all the logical printers and sorts them by deviceType
        /// this is for the device identification tab
        /// </summary>
        public List<LogicalPrinter> ListLogicalPrinterByPhysicalDeviceId(int id)
        {
            // Ordered by DeviceTypeId so logicals of the same type are listed together.
            var result = Context.LogicalPrinters.Where(p => p.PhysicalId == id)
                .OrderBy(p => p.DeviceTypeId)
                .AsNoTracking()
                .ToList();

            return result;
        }
        public bool Exists(int printerId)
        {
            var result = Context.Printers.Any(p => p.PrinterId == printerId);

            return result;
        }

    }
}
