using NLog;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Data.Entity.Migrations;
using System.Data.Entity;
using BrareTra.RALNOTEC.DataLayer;
using System.Runtime.Remoting.Contexts;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The physical printers (table Printer: one row a device, known by its DeviceId). Each method
    /// opens a context of its own (getDb) and disposes it before returning, so returned printers
    /// are detached.
    /// </summary>
    partial class PrinterRepository : BaseRepository<Printer>, IPrinterRepository
    {
        private static readonly NLog.ILogger logger = NLog.LogManager.GetCurrentClassLogger();

        public PrinterRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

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
                // Shared printers (and direct IP ones, which a device upload reaches by port) whose
                // port is the filter.
                var result = db.Printers.Where(printer => (printer.ConnectionType == PAPrintConnectType.Shared || printer.ConnectionType == PAPrintConnectType.DirectIP)
                    && printer.Port != string.Empty && printer.Port != null && printer.Port == portFilter && printer.CompanyId == companyId)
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
                var printersQ = SearchPrinters(db, printerSearchCriteria);

                // Ordered by name; the count is of every match, the page is the one asked for.
                var orderedQ = printersQ.OrderBy(a => a.Name).ThenBy(a => a.DeviceId);
                totalCount = orderedQ.Count();
                if (pageInfo == null || pageInfo.PageSize <= 0)
                    return orderedQ.ToList();
                return orderedQ.Skip(pageInfo.PageIndex * pageInfo.PageSize).Take(pageInfo.PageSize).ToList();
            }
        }

        public PrinterListItem GetListItem(int printerId)
        {
            using (var db = getDb())
            {
                return SearchPrinters(db, new PrinterSearchCriteria()).FirstOrDefault(p => p.DeviceId == printerId);
            }
        }

        // List Items for non virtual queues
        public List<PrinterListItem> ListItemsNonQueue(string filterText,
            PagingInfo pageInfo, out int totalCount)
        {
            using (var db = getDb())
            {
                // The printers no queue prints to.
                var printersQ = SearchPrinters(db, new PrinterSearchCriteria(filterText ?? ""))
                    .Where(p => !db.Queues.Any(q => q.PrinterId == p.DeviceId))
                    .OrderBy(a => a.Name).ThenBy(a => a.DeviceId);
                totalCount = printersQ.Count();
                if (pageInfo == null || pageInfo.PageSize <= 0)
                    return printersQ.ToList();
                return printersQ.Skip(pageInfo.PageIndex * pageInfo.PageSize).Take(pageInfo.PageSize).ToList();
            }
        }

        #endregion

        public List<Printer> ListHasJobs(DateTime hasJobsSince, bool deepLoad = false, int companyId = 1)
        {
            using (var db = getDb(false))
            {
                IQueryable<Printer> pq = db.Printers;
                pq = deepLoadPrinters(deepLoad, pq);

                // Printers of the company with a print job at or after the time given.
                var printerIds = db.Jobs.Where(j => j.DatePrinted >= hasJobsSince && j.JobType == PAJobType.Print && j.CompanyId == companyId)
                    .Select(j => j.DeviceId).Distinct();
                return pq.Where(a => a.CompanyId == companyId && printerIds.Contains(a.PrinterId)).ToList();
            }
        }

        public Printer GetDirectIPPrinterByMACAndPort(string macAddress, int ipport, int companyId = 1, bool deepLoad = false)
        {
            using (var db = getDb())
            {
                IQueryable<Printer> pq = db.Printers;
                pq = deepLoadPrinters(deepLoad, pq);

                // A direct IP printer's port is its IP port (read from the port, so compared in
                // memory); the printer with the MAC address on it.
                return pq.Where(a => (a.CompanyId == companyId) &&
                                           (a.MACAddress == macAddress && a.ConnectionType == PAPrintConnectType.DirectIP)).
                                           AsEnumerable().FirstOrDefault(a => a.IpPort == ipport);
            }
        }

        public Printer GetLocalPrinter(string deviceName, string host, int companyId = 1, bool deepLoad = false)
        {
            using (var db = getDb())
            {
                IQueryable<Printer> pq = db.Printers;
                pq = deepLoadPrinters(deepLoad, pq);

                // A spooler/local printer is told apart from one of the same name on another
                // workstation by its host. When several spooled printers share the name and host, the
                // one updated last is returned.
                var result = pq.Where(a => a.CompanyId == companyId && a.ConnectionType == PAPrintConnectType.Local
                                              && a.DeviceName == deviceName && a.Host == host).OrderByDescending(a => a.DateModified).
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

                // A virtual printer has the device's name as its own, on the port given.
                return pq.Where(a => a.CompanyId == companyId &&
                                           a.Port != null && a.Port == port &&
                                           a.DeviceName == deviceName &&
                                           a.Name == deviceName).FirstOrDefault();
            }
        }

        // Use this method if deviceName is not known. Only an issue for rawip prints
        public Printer GetDirectIPPrinterByHostAndPortLatest(string host, int ipport, int companyId = 1, bool deepLoad = false)
        {
            using (var db = getDb())
            {
                IQueryable<Printer> pq = db.Printers;
                pq = deepLoadPrinters(deepLoad, pq);

                // The one modified most recently, whatever its MAC address.
                return pq.Where(a => (a.CompanyId == companyId) &&
                                                           (a.Host == host) &&
                                                           (a.ConnectionType == PAPrintConnectType.DirectIP)).AsEnumerable().Where(a => a.IpPort == ipport).
                                                            OrderByDescending(a => a.DateModified).
                                                            FirstOrDefault();
            }
        }

        public Printer GetDirectIPPrinterByHostAndPortNoMAC(string host, int ipport, int companyId = 1, bool deepLoad = false)
        {
            using (var db = getDb())
            {
                IQueryable<Printer> pq = db.Printers;
                pq = deepLoadPrinters(deepLoad, pq);

                var result = pq.Where(a => (a.CompanyId == companyId) &&
                                           (a.Host == host) &&
                                           (a.MACAddress == null || a.MACAddress == "") &&
                                           (a.ConnectionType == PAPrintConnectType.DirectIP)).AsEnumerable().Where(a => a.IpPort == ipport).OrderByDescending(a => a.DateModified).
                                           FirstOrDefault();

                return result;
            }
        }

        public Printer GetByPortLatest(string port, PAPrintConnectType connectType = PAPrintConnectType.Unknown,
            int companyId = 1, bool deepLoad = false)
        {
            using (var db = getDb())
            {
                IQueryable<Printer> pq = db.Printers;
                pq = deepLoadPrinters(deepLoad, pq);

                // The printers of the company on the port (in any case) and of the connection type.
                var result = pq.Where(a => (a.CompanyId == companyId) &&
                                            a.ConnectionType == connectType && (a.Port ?? "").ToLower() == (port ?? "").ToLower()).
                                            OrderByDescending(a => a.DateModified).
                                            FirstOrDefault();

                return result;
            }
        }

        public Printer GetByPortUnique(string port, PAPrintConnectType connectType = PAPrintConnectType.Unknown, 
            int companyId = 1, bool deepLoad = false)
        {
            using (var db = getDb())
            {
                IQueryable<Printer> pq = db.Printers;
                pq = deepLoadPrinters(deepLoad, pq);

                // Only when one printer alone has the port (in any case); direct IP printers are found
                // by MAC address.
                var result = pq.Where(a => (a.CompanyId == companyId) &&
                                            a.ConnectionType == connectType && (a.Port ?? "").ToLower() == (port ?? "").ToLower() &&
                                            a.ConnectionType != PAPrintConnectType.DirectIP).Take(2).ToList();

                return result.Count == 1 ? result[0] : null;
            }
        }

        public Printer GetByUNC(string unc, int companyId = 1, bool deepLoad = false)
        {
            using (var db = getDb())
            {
                IQueryable<Printer> pq = db.Printers;
                pq = deepLoadPrinters(deepLoad, pq);

                // A shared printer's port is its UNC name.
                var result = pq.Where(a => (a.CompanyId == companyId) &&
                                            a.ConnectionType == PAPrintConnectType.Shared && a.Port == unc).FirstOrDefault();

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

                // The given time is stored as is, including null; the printer keeps no page costs
                // of its own here, so costs are not stored.
                if (toUpdate != null)
                {
                    toUpdate.DateLastJob = lastJobTime;
                    SaveLock.Save(db, x => x.SaveChanges());

                }
                else
                    logger.Warn("UpdateLastJob: no printer with id {0}", printerId);
            }
        }

        public void Merge(int mergeFromPrinterId, int mergeToPrinterId, PAPrintMergeType mergeType)
        {
            using (var db = getDb())
            {
                Printer toDelete = null;
                Printer toKeep = null;

                // The printer merged from goes; its jobs and queues move to the printer merged to.
                toDelete = db.Printers.FirstOrDefault(a => a.PrinterId == mergeFromPrinterId);
                toKeep = db.Printers.FirstOrDefault(a => a.PrinterId == mergeToPrinterId);
                if (toDelete == null || toKeep == null)
                    return;

                foreach (var job in db.Jobs.Where(j => j.DeviceId == mergeFromPrinterId && j.JobType == PAJobType.Print).ToList())
                    job.DeviceId = mergeToPrinterId;
                foreach (var queue in db.Queues.Where(q => q.PrinterId == mergeFromPrinterId).ToList())
                    queue.PrinterId = mergeToPrinterId;
                if (toDelete.DateLastJob > (toKeep.DateLastJob ?? DateTime.MinValue))
                    toKeep.DateLastJob = toDelete.DateLastJob;
                db.Printers.Remove(toDelete);
                db.Printers.AddOrUpdate(toKeep);

                SaveLock.Save(db, x => x.SaveChanges());
            }
        }

        public List<PrinterMatch> ListAutoMatches()
        {
            using (var db = getDb())
            {
                // Printers of the same host and name stand more than once: each such pair is a
                // match of the newer printer to the older.
                var printers = db.Printers.AsNoTracking().ToList();
                return printers.GroupBy(p => new { Host = (p.Host ?? "").ToLower(), Name = (p.Name ?? "").ToLower() })
                    .Where(g => g.Count() > 1)
                    .SelectMany(g => g.OrderBy(p => p.DeviceId).Skip(1).Select(p => new PrinterMatch
                    {
                        HostMatch = p.Host,
                        DeviceMatch = p.Name,
                        PortMatch = p.Port,
                        Printer = g.OrderBy(o => o.DeviceId).First()
                    })).ToList();
            }
        }


        public int CountPrintersInProfile(int profileId)
        {
            using (var db = getDb())
            {
                return db.Printers.Count(a => a.PrintProfileId == profileId);
            }
        }

        public bool PrinterHasJobs(int printerId)
        {
            using (var db = getDb())
            {
                return db.Jobs.Any(a => a.DeviceId == printerId && a.JobType == PAJobType.Print);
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
                var pgm = new GroupMember
                {
                    GroupId = groupId,
                    ObjectId = printerId,
                    Type = PAGroupMembershipType.Printer
                };

                db.GroupMembers.Add(pgm);

                try
                {
                    db.SaveChanges();
                }
                catch (DbUpdateException ex)
                {
                    // hide unique constraint violation, just means already in group
                    if (!BrareTraUnitOfWork.IsDuplicateKey(ex))
                        throw;
                }
            }
        }

        public void RemoveFromGroup(int printerId, int groupId)
        {
            using (var db = getDb())
            {
                var pgm = db.GroupMembers.Where(a => a.GroupId == groupId && a.ObjectId == printerId && a.Type == PAGroupMembershipType.Printer).FirstOrDefault();

                // If no such membership exists, pgm is null and Remove throws.
                db.GroupMembers.Remove(pgm);

                db.SaveChanges();
            }

        }

        /// <summary>
        /// A printer here has no navigations to load: its profile and groups are read by id.
        /// </summary>
        private IQueryable<Printer> deepLoadPrinters(bool deepLoad, IQueryable<Printer> printersQ)
        {
            return printersQ;
        }

        private IQueryable<PrinterListItem> SearchPrinters(BrareTraEntities db, PrinterSearchCriteria pSearch)
        {
            // Printers whose name, host or port hold the filter text, of the company, profile (when
            // above 0) and connection type (when one of the type's values) asked for, and of the
            // group given (its members).
            var text = (pSearch.FilterText ?? "").ToLower();
            var connectionType = pSearch.ConnectionType;
            var anyType = !Enum.IsDefined(typeof(PAPrintConnectType), connectionType);
            var groupId = pSearch.MemberCriteria == null ? 0 : pSearch.MemberCriteria.GroupId;
            var printersQ = from p in db.Printers
                            where (text == "" || (p.Name ?? "").ToLower().Contains(text) || (p.Host ?? "").ToLower().Contains(text) || (p.Port ?? "").ToLower().Contains(text))
                                  && (pSearch.CompanyId <= 0 || p.CompanyId == pSearch.CompanyId)
                                  && (pSearch.PrinterProfileId <= 0 || p.PrintProfileId == pSearch.PrinterProfileId)
                                  && (anyType || p.ConnectionType == connectionType)
                                  && (groupId <= 0 || db.GroupMembers.Any(m => m.GroupId == groupId && m.ObjectId == p.DeviceId && m.Type == PAGroupMembershipType.Printer))
                            select new PrinterListItem
                            {
                                CompanyId = p.CompanyId,
                                DeviceId = p.DeviceId,
                                ConnectionType = p.ConnectionType,
                                Name = p.Name,
                                Host = p.Host,
                                Port = p.Port,
                                MACAddress = p.MACAddress,
                                AssetNumber = p.AssetNumber,
                                Location = p.Location,
                                ManuallyCreatedPrinter = p.ManuallyCreatedPrinter,
                                ManufacturerModel = p.ManufacturerModel,
                                PrinterProfileId = p.PrintProfileId,
                                ColorDevice = p.ColorDevice,
                                DuplexDevice = p.DuplexDevice
                            };
            return printersQ;
        }

        #region Logical Printers

        public List<LogicalPrinter> ListLogicalPrinterByPhysicalDeviceId(int id)
        {
            // this method lists local attached devices or alternatively all raw ports for a physical pivce
            using (var db = getDb())
            {
                // The queues that print to the device stand for its logical printers here.
                var printer = db.Printers.AsNoTracking().FirstOrDefault(p => p.DeviceId == id);
                return db.Queues.Where(q => q.PrinterId == id).ToList()
                    .Select(q => new LogicalPrinter { LogicalPrinterId = q.QueueId, LogicalPrinterKey = q.PrintSpoolName, SharedAs = q.PrintSpoolName, MapsToPrinter = printer })
                    .ToList();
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

        public List<Printer> ListAllLocalPrinters()
        {
            using (var db = getDb(true))
            {
                IQueryable<Printer> pq = db.Printers.Where(a => a.ConnectionType == PAPrintConnectType.Local);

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
                    Where(a => ids.Contains(a.PrinterId)).
                    ToList();
            }
        }

        }
}
