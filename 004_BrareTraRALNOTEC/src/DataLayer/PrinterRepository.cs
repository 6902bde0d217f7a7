using NLog;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Data.Entity.Migrations;
using System.Data.Entity;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models.V7.DataModels;
using System.Runtime.Remoting.Contexts;

namespace BrareTra.RALNOTEC.DataLayer
{
    partial class PrinterRepository : BaseRepository<Printer>, IPrinterRepository
    {
        private static readonly NLog.ILogger logger = NLog.LogManager.GetCurrentClassLogger();

        public Printer Get(int printerId, bool deepLoad = false) // by default retrieve thin version of printer from Db
        {
            using (var db = getDb(false))
            {
                IQueryable<Printer> pq = db.Printers;
                pq = deepLoadPrinters(deepLoad, pq);

                return pq.FirstOrDefault(a => a.PrinterId == printerId);
            }
        }

        public List<Printer> ListAll(bool deepLoad = false, int companyId = 1)
        {
            using (var db = getDb(false))
            {
                IQueryable<Printer> pq = db.Printers;
                pq = deepLoadPrinters(deepLoad, pq);

                return pq.Where(a => a.CompanyId == companyId).ToList();
            }
        }

        //get list of suitable printers for command channel mapping by name or share
        public List<Printer> ListForDeviceUpload(string portFilter, bool deepLoad = false, int companyId = 1)
        {
            using (var db = getDb())
            {
                // Both the UNC flag and raw printers with a connection type of 2 or more are
                // accepted, so shares are found however their type was recorded. Only printers
                // with a non-empty GlobalPort and an exact share name match are returned.
                var result = db.Printers.Where(printer => (printer.IsUNC ||
                    (printer.RawPrinter && printer.Connections.Any(con => (int)con.ConnectType >= 2)))  // until Win2k8 these are type of UNC and to Win10 are type of LPR so need both sides of filter here
                    && printer.GlobalPort != string.Empty && printer.GlobalPort != null && printer.ShareName == portFilter)
                    .ToList();

                return result;
            }
        }


        #region Printer display

        public List<PrinterListItem> ListItemsForSearch(PrinterSearchCriteria printerSearchCriteria,
            PagingInfo pageInfo, out int totalCount)
        {
            using (var db = getDb())
            {
                totalCount = 0;

                // The search query is built on its own context, which is disposed when
                // SearchPrinters returns; results come only when this query runs.
                var printersQ = SearchPrinters(printerSearchCriteria);

                // The OrderByClause text goes to System.Linq.Dynamic and must name PrinterListItem
                // properties; an empty clause sorts by PrinterName.
                var orderedQ = pageInfo.OrderByClause.Length > 0 ? printersQ.OrderBy(pageInfo.OrderByClause) :
                    printersQ.OrderBy(a => a.PrinterName);

                var computerIdListItemMap = new List<Tuple<int, int>>();

                // For group profile 3 every filtered printer is loaded, not just one page, so each
                // printer can be linked to its type-3 computer group. Only the first matching
                // membership of a printer is kept.
                if (printerSearchCriteria.GroupProfileId == 3)
                {
                    var printersIDComputerGroup = db.ComputerGroupMembers.
                    Where(x => (x.ComputerGroup.GroupType == 3) && (x.GroupMemberType == 1)).ToList();

                    var listGroup = db.ComputerGroups.Where(x => x.GroupType == 3).ToList();

                    orderedQ.ToList().ForEach(element =>
                    {
                        var inListPrintersIDComputerGroup = printersIDComputerGroup.Where(x => x.PrinterId == element.PrinterId).Any();

                        if (inListPrintersIDComputerGroup)
                        {
                            var itemPresentID = printersIDComputerGroup.FirstOrDefault(x => x.PrinterId == element.PrinterId);
                            var groupElement = listGroup.FirstOrDefault(x => x.ComputerGroupId == itemPresentID.ComputerGroupId);

                            // groupElement is null when the membership names a group not in the
                            // type-3 list, and reading its id then fails.
                            computerIdListItemMap.Add(new Tuple<int, int>(item1: groupElement.ComputerGroupId, item2: element.PrinterId));

                        }

                    });
                }

                // The count groups by PrinterId, so a printer seen through several logical
                // printers counts once, while the page below still holds one row per logical
                // printer. Pages and the total can therefore disagree.
                var resultCount = orderedQ.GroupBy(p => p.PrinterId).Count();
                
                totalCount = resultCount;

                pageInfo.totalCount = totalCount;

                // CurrentPage is zero-based, so page 0 with 25 results per page returns rows 0 to
                // 24.
                var finalsPrinterLists  = orderedQ.Skip(pageInfo.CurrentPage * pageInfo.ResultsPerPage).Take(pageInfo.ResultsPerPage).ToList();

                if (printerSearchCriteria.GroupProfileId == 3)
                {
                    finalsPrinterLists.ForEach(element =>
                    {

                        var toCheckItemFinal = computerIdListItemMap.Where(x => x.Item2 == element.PrinterId).FirstOrDefault();

                        // IdCG is set only on printers of this page that had a group match; the
                        // rest keep their default.
                        if (toCheckItemFinal != null) element.IdCG = toCheckItemFinal.Item1;

                    });


                }

                

                return finalsPrinterLists;

            }
        }

        public PrinterListItem GetListItem(int printerId)
        {
            return SearchPrinters(new PrinterSearchCriteria { PrinterId = printerId }).FirstOrDefault();
        }

        // List Items for non virtual queues
        public List<PrinterListItem> ListItemsNonQueue(string filterText,
            PagingInfo pageInfo, out int totalCount)
        {
            var printerSearchCriteria = new PrinterSearchCriteria();

            if (filterText != null) printerSearchCriteria.FilterText = filterText;

            printerSearchCriteria.PrintTypes.Add(ElmeNixType.Direct);
            printerSearchCriteria.PrintTypes.Add(ElmeNixType.None);
            printerSearchCriteria.PrintTypes.Add(ElmeNixType.Redirected);
            printerSearchCriteria.PrintTypes.Add(ElmeNixType.Spooled);
            printerSearchCriteria.PrintTypes.Add(ElmeNixType.Unknown);

            return ListItemsForSearch(printerSearchCriteria, pageInfo, out totalCount);
        }

        #endregion


        public List<Printer> ListHasJobs(DateTime hasJobsSince, bool deepLoad = false, int companyId = 1)
        {
            using (var db = getDb(false))
            {
                IQueryable<Printer> pq = db.Printers;
                pq = deepLoadPrinters(deepLoad, pq);

                return pq.Where(a => a.CompanyId == companyId && a.LastJobTime > hasJobsSince).ToList();
            }
        }

        public Printer GetDirectIPPrinterByMACAndPort(string macAddress, int ipport, int companyId = 1, bool deepLoad = false)
        {
            using (var db = getDb())
            {
                IQueryable<Printer> pq = db.Printers;
                pq = deepLoadPrinters(deepLoad, pq);

                // A search on port 9100 matches a MAC-matched direct printer on any port, because
                // the port test is skipped when ipport is 9100. A null MACUnique never matches,
                // even when macAddress is null.
                return pq.Where(a => (a.CompanyId == companyId) &&
                                           ((a.MACUnique == macAddress && a.MACUnique != null) &&
                                            (a.PrintType == (int)ElmeNixType.Direct && (a.IPPort == ipport || ipport == 9100)))).
                                                FirstOrDefault();
            }
        }


        public Printer GetLocalPrinter(string deviceName, string host, int companyId = 1, bool deepLoad = false)
        {
            using (var db = getDb())
            {
                IQueryable<Printer> pq = db.Printers;
                pq = deepLoadPrinters(deepLoad, pq);

                // When several spooled printers share the name and host, the one updated last is
                // returned.
                var result = pq.Where(a => (a.CompanyId == companyId) &&
                    (a.ShareName == deviceName && a.ShareHost == host) && 
                    a.PrintType == (int)ElmeNixType.Spooled).OrderByDescending(a => a.UpdatedTime).
                    FirstOrDefault();

                return result;
            }

        }

        public Printer GetVirtualPrinter(string deviceName, string port, int companyId = 1, bool deepLoad = false)
        {
            using (var db = getDb())
            {
                IQueryable<Printer> pq = db.Printers;
                pq = deepLoadPrinters(deepLoad, pq);

                return pq.Where(a => a.CompanyId == companyId &&
                                           a.GlobalPort != null && a.GlobalPort == port &&
                                           a.DeviceName == deviceName &&
                                           a.PrintType == (int)ElmeNixType.Spooled).FirstOrDefault();
            }
        }

        // Use this method if deviceName is not known. Only an issue for rawip prints
        public Printer GetDirectIPPrinterByHostAndPortLatest(string host, int ipport, int companyId = 1, bool deepLoad = false)
        {
            using (var db = getDb())
            {
                IQueryable<Printer> pq = db.Printers;
                pq = deepLoadPrinters(deepLoad, pq);

                // Unlike the MAC lookup, the stored port may be 9100 for any requested port, and
                // the newest UpdatedTime wins when several rows match.
                return pq.Where(a => (a.CompanyId == companyId) &&
                                                           (a.IPPrinter == host) &&
                                                           (a.PrintType == (int)ElmeNixType.Direct) && (a.IPPort == ipport || a.IPPort == 9100)).
                                                            OrderByDescending(a => a.UpdatedTime).
                                                            FirstOrDefault();
            }
        }

        public Printer GetDirectIPPrinterByHostAndPortNoMAC(string host, int ipport, int companyId = 1, bool deepLoad = false)
        {
            using (var db = getDb())
            {
                IQueryable<Printer> pq = db.Printers;
                pq = deepLoadPrinters(deepLoad, pq);

                // Only direct printers with no LocalId match here, so a printer already tied to a
                // local id is not returned by host and port.
                var result = pq.Where(a => (a.CompanyId == companyId) &&
                                           (a.IPPrinter == host) &&
                                           (string.IsNullOrEmpty(a.LocalId) && a.LocalId == null) &&
                                           (a.PrintType == (int)ElmeNixType.Direct) && (a.IPPort == ipport || a.IPPort == 9100)).
                                           FirstOrDefault();

                return result;
            }
        }
        public Printer GetByPortLatest(string port, ElmeNixConnectType connectType = ElmeNixConnectType.Unknown,
            int companyId = 1, bool deepLoad = false)
        {
            using (var db = getDb())
            {
                IQueryable<Printer> pq = db.Printers;
                pq = deepLoadPrinters(deepLoad, pq);

                // connectType is not used in the filter; the newest matching port wins.
                var result = pq.Where(a => (a.CompanyId == companyId) &&
                                            a.GlobalPort != null && a.GlobalPort == port).
                                            OrderByDescending(a => a.UpdatedTime).
                                            FirstOrDefault();

                return result;
            }
        }

        public Printer GetByPortUnique(string port, ElmeNixConnectType connectType = ElmeNixConnectType.Unknown, 
            int companyId = 1, bool deepLoad = false)
        {
            using (var db = getDb())
            {
                IQueryable<Printer> pq = db.Printers;
                pq = deepLoadPrinters(deepLoad, pq);

                // With several rows on this port, which one is returned is not ordered.
                var result = pq.Where(a => (a.CompanyId == companyId) &&
                                            a.GlobalPort != null && a.GlobalPort == port).FirstOrDefault();

                return result;
            }
        }

        public Printer GetByUNC(string unc, int companyId = 1, bool deepLoad = false)
        {
            using (var db = getDb())
            {
                IQueryable<Printer> pq = db.Printers;
                pq = deepLoadPrinters(deepLoad, pq);

                var result = pq.Where(a => (a.CompanyId == companyId) &&
                                            a.ShareUNC != null && a.ShareUNC == unc).FirstOrDefault();

                return result;
            }
        }

        // We don't deep create on this one
        public void Create(Printer toCreate)
        {
            using (var db = getDb())
            {
                db.Printers.Add(toCreate);
                db.SaveChanges();
            }
        }

        public void Delete(int printerId)
        {
            try
            {
                using (var db = getDb())
                {
                    var toDelete = db.Printers.Where(a => a.PrinterId == printerId).FirstOrDefault();

                    // An id with no printer leaves toDelete null; the failure is swallowed by the
                    // catch below like every other failure, so a failed delete is silent to the
                    // caller.
                    db.Entry(toDelete).State = System.Data.Entity.EntityState.Deleted;

                    db.SaveChanges();
                }
            }
            catch
            {

            }
        }


        public void Update(Printer toUpdate)
        {
            using (var db = getDb())
            {
                db.Printers.AddOrUpdate(toUpdate);

                // Saving goes through SaveLock so concurrent writes to the printer are serialised
                // with other saves.
                SaveLock.Save(db, x=> db.SaveChanges());

            }
        }


        public void UpdateLastJob(int printerId, DateTime? lastJobTime, JobCostDrivers costs = null)
        {
            // Ids below 1 are ignored, so a printer that was never saved cannot be updated here.
            if (printerId < 1) return;

            using (var db = getDb())
            {
                var toUpdate = db.Printers.SingleOrDefault(a => a.PrinterId == printerId);

                if (toUpdate != null)
                {
                    // In cache mode the stored time is pushed 10 seconds past the job time, and
                    // only when that moves it forward or none is stored; outside cache mode the
                    // given time is stored as is, including null. For example, a job at 12:00:00
                    // over a stored 11:59:55 stores 12:00:10. In cache mode lastJobTime must not
                    // be null, since it is cast to DateTime.
                    if (cacheMode && (toUpdate.LastJobTime == null || ((DateTime)lastJobTime).AddSeconds(10) > toUpdate.LastJobTime))
                    {
                        toUpdate.LastJobTime = ((DateTime)lastJobTime).AddSeconds(10);
                    }
                    else
                    {
                        toUpdate.LastJobTime = lastJobTime;
                    }
                    // Costs are replaced only when a cost set is passed; a null leaves the
                    // existing page costs unchanged.
                    if (costs != null)
                    {
                        toUpdate.ColorCost = costs.ColorPageCost;
                        toUpdate.ScanCost = costs.ScanPageCost;
                        toUpdate.FaxCost = costs.FaxPageCost;
                        toUpdate.CopyCost = costs.CopyPageCost;
                        toUpdate.OtherCost = costs.OtherPageCost;
                    }

                    SaveLock.Save(db, x => x.SaveChanges());

                }
            }
        }

        public void Merge(int mergeFromPrinterId, int mergeToPrinterId, ElmeNixMergeType mergeType)
        {
            using (var db = getDb())
            {
                Printer toDelete = null;
                Printer toKeep = null;

                // With any merge type other than these two, both printers stay null and the Remove
                // below fails. Only the chosen printer survives; nothing else on the removed one
                // is carried over before it is deleted.
                if (mergeType == ElmeNixMergeType.KeepFromPrinter)
                {
                    toDelete = db.Printers.FirstOrDefault(a => a.PrinterId == mergeToPrinterId);
                    toKeep = db.Printers.FirstOrDefault(a => a.PrinterId == mergeFromPrinterId);
                }
                else if (mergeType == ElmeNixMergeType.KeepToPrinter)
                {
                    toDelete = db.Printers.FirstOrDefault(a => a.PrinterId == mergeFromPrinterId);
                    toKeep = db.Printers.FirstOrDefault(a => a.PrinterId == mergeToPrinterId);
                }

                db.Printers.Remove(toDelete);
                db.Printers.AddOrUpdate(toKeep);

                SaveLock.Save(db, x => x.SaveChanges());
            }
        }

        public List<PrinterMatch> ListAutoMatches()
        {
            using (var db = getDb())
            {
                var nameQ = from p in db.Printers
                            where p.OverridePrinterName != null &&
                                  p.OverridePrinterName != string.Empty &&
                                  CommonFunctions.CommonPrinterMatchListForm.Contains(p.OverridePrinterName)
                            select new { p.OverridePrinterName, p.PrinterId };


                // The match rows are fetched first, then grouped, giving one Name match per
                // override name with all printer ids that share it.
                return nameQ.GroupBy(n => n.OverridePrinterName).Select(g => g.ToList()).Select(l => new PrinterMatch
                {
                    MatchType = "Name",
                    MatchValue = l.First().OverridePrinterName,
                    PrinterIds = l.Select(n => n.PrinterId).ToList()
                }
                ).ToList();
            }


        }


        public int CountPrintersInProfile(int profileId)
        {
            using (var db = getDb())
            {
                // A printer counts once even with several memberships in groups of the profile.
                return db.Printers.Count(a => db.GroupMembers.Any(gm => gm.Group.GroupProfileId == profileId
                    && gm.GroupMemberType == (int)PAGroupMemberType.Printer
                    && gm.TargetObjectId == a.PrinterId));
            }
        }

        public bool PrinterHasJobs(int printerId)
        {
            using (var db = getDb())
            {
                return db.Jobs.Any(a => a.PrinterId == printerId);
            }
        }

        public bool PrinterBelongsToQueue(int printerId)
        {
            using (var db = getDb())
            {
                return db.QueueAliases.Any(a => a.PrinterId == printerId);
            }
        }


        public void AddToGroup(int printerId, int groupId)
        {
            using (var db = getDb())
            {
                var pgm = new PrinterGroupMember
                {
                    GroupId = groupId,
                    PrinterId = printerId
                };

                db.PrinterGroupMembers.Add(pgm);

                try
                {
                    db.SaveChanges();
                }
                catch (DbUpdateException ex)
                {
                    // hide unique constraint violation, just means already in group
                    if ((ex.InnerException?.InnerException as SqlException)?.Number != 2627)
                        throw;
                }
            }
        }

        public void RemoveFromGroup(int printerId, int groupId)
        {
            using (var db = getDb())
            {
                var pgm = db.PrinterGroupMembers.Where(a => a.GroupId == groupId && a.PrinterId == printerId).FirstOrDefault();

                // If no such membership exists, pgm is null and Remove throws.
                db.PrinterGroupMembers.Remove(pgm);

                db.SaveChanges();
            }

        }

        private IQueryable<Printer> deepLoadPrinters(bool deepLoad, IQueryable<Printer> printersQ)
        {
            // Deep loading pulls group members, schedules, rules, connections and their logical
            // printers in one query; without it the returned printers carry none of these.
            if (deepLoad) return printersQ.Include(p => p.PrinterGroupMembers).Include(p => p.Schedules).Include(p => p.Rules)
                    .Include(p => p.Connections).Include(p => p.Connections.Select(pc => pc.LogicalPrinters));
            else return printersQ;
        }

        private IQueryable<PrinterListItem> SearchPrinters(PrinterSearchCriteria pSearch)
        {
            using (var db = getDb())
            {
                // Each row pairs a logical printer with its printer and queue, so one printer can
                // yield several rows. A negative PrinterId or PhysicalPrinterId turns that filter
                // off, and a GroupProfileId of 0 or less turns off the group filter.
                var printersVirtualQ = from lp in db.LogicalPrinters
                                       join p in db.Printers on lp.PrinterConnection.PrinterId equals p.PrinterId
                                       from q in db.Queues
                                       where
                                     (pSearch.PrinterId < 0 || p.PrinterId == pSearch.PrinterId) &&
                                     (pSearch.PhysicalPrinterId < 0
                                            || (p.PhysicalPrinterId == pSearch.PhysicalPrinterId || p.OriginalPhysicalPrinterId == pSearch.PhysicalPrinterId)) &&
                                     (q.QueueId == lp.LogicalQueueId) && pSearch.PrintTypes.Contains((ElmeNixType)p.PrintType) &&
                                     (pSearch.ShowHidden == true || lp.Visible == true || (p.PrinterName == p.IPPort. ToString()))
                                     &&
                                     (String.IsNullOrEmpty(pSearch.FilterText) ||
                                        (p.PrinterName != null && p.PrinterName.ToLower().Contains(pSearch.FilterText) ||
                                         p.DeviceName.ToLower().Contains(pSearch.FilterText) ||
                                         p.ShareName != null && p.ShareName.ToLower().Contains(pSearch.FilterText) ||
                                         p.IPPrinter != null && p.IPPrinter.ToLower().Contains(pSearch.FilterText) ||
                                         p.LocalId != null && p.LocalId.ToLower().Contains(pSearch.FilterText) ||
                                         p.OverridePrinterName != null && p.OverridePrinterName.ToLower().Contains(pSearch.FilterText) ||
                                         p.OverridePrinterLocation != null && p.OverridePrinterLocation.ToLower().Contains(pSearch.FilterText) ||

                                         lp.LogicalName != null && lp.LogicalName.ToLower().Contains(pSearch.FilterText) ||
                                         q.DeviceName.ToLower().Contains(pSearch.FilterText)))
                                     && pSearch.CompanyId == p.CompanyId
                                     &&
                                     (pSearch.GroupProfileId <= 0 ||
                                            db.GroupMembers.Any(gm => gm.Group.GroupProfileId == pSearch.GroupProfileId
                                                && gm.GroupMemberType == (int)PAGroupMemberType.Printer
                                                && gm.TargetObjectId == p.PrinterId)
                                     )
                                        select new PrinterListItem
                                        {
                                            CompanyId = p.CompanyId,
                                            PrinterId = p.PrinterId,

                                            LogicalPrinterId = lp.LogicalPrinterId,

                                            PhysicalPrinterId = p.PhysicalPrinterId,

                                            OverridePrinterName = p.OverridePrinterName,
                                            OverridePrinterLocation = p.OverridePrinterLocation,

                                            DeviceName = p.PrinterName,
                                            ShareName = p.ShareName,
                                            PrinterSort = p.PrinterSort,
                                            CPN = p.CPN,
                                            PrintType = p.PrintType,
                                            PrintTypeName = (ElmeNixType)p.PrintType == ElmeNixType.Other ? p.OtherPrintType : ((ElmeNixType)p.PrintType).ToString(),
                                            ScanEnabled = p.ScanEnabled,

                                            IPPort = p.IPPort,
                                            IPPrinter = p.IPPrinter,

                                            LocalId = p.LocalId,

                                            MACAddress = p.MACAddress,
                                            FingerprintShort = p.FingerprintShort,
                                            TonerLevel = p.TonerLevel,
                                            FirmwareVersion = p.FirmwareVersion,
                                            PrinterModel = p.PrinterModel,

                                            RawPrinter = p.RawPrinter,

                                            LogicalPortName = lp.Port,

                                            LastJobTime = p.LastJobTime,
                                            ShareUNC = p.ShareUNC,

                                            LogicalPrinterName = lp.LogicalName,
                                            LogicalPrinterType = p.RawPrinter ? PALogicalPrinterType.RawPort :
                                                ((lp == null || lp.PrinterConnection == null) ? PALogicalPrinterType.None :
                                                    ((ElmeNixConnectType)lp.PrinterConnection.ConnectType == ElmeNixConnectType.Unknown ?
                                                        PALogicalPrinterType.LocalDevice : PALogicalPrinterType.SharedDevice)),
                                            LogicalQueueId = lp.LogicalQueueId,
                                            PrintQueueName = q == null ? "" :
                                                (q.VirtualQueueType == (int)PAVirtualQueueType.Raw ? "IP - " + p.IPPrinter + ":" + p.IPPort :
                                                (q.VirtualQueueType == (int)PAVirtualQueueType.Lpr ? 
                                                (p.LastJobTime != null ? "IP - " + p.IPPrinter : "LPR-" + (string.IsNullOrEmpty(p.ShareName) ? p.IPPrinter : p.ShareName)) :
                                                q.DeviceName)),
                                            QueueOwnerUser = q == null ? "" : q.DeviceUser,
                                            PhysicalPrinterName = "",
                                            UNCQueuePaths = pSearch.GetEffectiveUNCQueuePaths ? q.QueueAliases.ToList() : null,
                                            SupportsJobs = lp.LogicalPrinterId > 0 && (p.RawPrinter || lp.PrinterConnection.ConnectType > 0),
                                            Visible = lp.Visible,
                                            Hidden = lp.Hidden,
                                            IsVirtual = true,
                                            IPortName = lp.Port,
                                            IsLocal = (ElmeNixConnectType)lp.PrinterConnection.ConnectType == ElmeNixConnectType.Unknown ? true : false

                                        };
                return printersVirtualQ;
            }
        }

        #region Logical Printers

        public List<LogicalPrinter> ListLogicalPrinterByPhysicalDeviceId(int id)
        {
            // this method lists local attached devices or alternatively all raw ports for a physical pivce
            using (var db = getDb())
            {
                // Logical printers whose queue has any connection of type 1 are left out, as are
                // raw printers.
                var qList = db.LogicalPrinters.Where(lp =>
                        !db.LogicalPrinters.Any(lpc => lpc.PrinterConnection.ConnectType == 1 && lpc.LogicalQueueId == lp.LogicalQueueId) &&
                        lp.PrinterConnection.Printer.PhysicalPrinterId == id && lp.PrinterConnection.Printer.RawPrinter == false);

                 var fList = qList.ToList();
                return fList;
            }
        }

        #endregion

        public bool Exists(int printerId)
        {
            using (var db = getDb())
            {
                return db.Printers.Any(a => a.PrinterId == printerId);
            }
        }

        IQueryable<int> SearchGroupMemberIds(GroupMemberSearchCriteria pfSearch)
        {
            using (var db = getDb())
            {
                IQueryable<GroupMember> printersGroupMember = from gm in db.ComputerGroupMembers
                                                              where
                                        (pfSearch.GroupProfileId < 0 || gm.ComputerGroup.GroupProfileId == pfSearch.GroupProfileId)
                                        &&
                                        (pfSearch.GroupId < 0 || gm.ComputerGroupId == pfSearch.GroupId)

                                                              select new GroupMember
                                                              {
                                                                  TargetObjectId = gm.TargetObjectId,
                                                                  ComputerGroupId = gm.ComputerGroupId,
                                                                  GroupMemberType = gm.GroupMemberType
                                                              };

                // Only members with a non-negative target id are kept. The query is built on a
                // context disposed on return.
                var qq = from gm in printersGroupMember.Where(gm => gm.TargetObjectId >= 0)
                         select gm.TargetObjectId;

                return qq;
            }
        }

        public List<Printer> ListAllLocalPrinters()
        {
            using (var db = getDb(true))
            {
                // Only direct printers are listed, despite the local name.
                IQueryable<Printer> pq = db.Printers.Where(a => (ElmeNixType)a.PrintType == ElmeNixType.Direct);
                pq = deepLoadLocalPrinters(pq);

                return pq.ToList();
            }
        }

        public List<Printer> ListSelectLocalPrinters(List<int> ids)
        {
            using (var db = getDb(false))
            {
                // The ids list is turned into an IN list in the query; an empty list returns no
                // printers.
                return
                    db.Printers.
                    Include(p => p.PrinterGroupMembers).
                    Include(p => p.Schedules).
                    Include(p => p.PrinterGroupMembers.Select(pgm => pgm.Group)).
                    Include(p => p.Schedules.Select(s => s.Group)).
                    Where(a => ids.Contains(a.PrinterId)).
                    ToList();
            }
        }

        }
}
