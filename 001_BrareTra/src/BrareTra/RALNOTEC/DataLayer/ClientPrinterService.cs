/*
 * Keeps the rows of table Printer, and the match rules in table PrinterMatch, for the client and
 * admin calls that report, list, match and merge printers. Almost every public member reaches the
 * repository through the private Printers helpers, which hand the work to the unit of work
 * factory's Read or Write. Match rules are read and written with raw SQLite commands through
 * Entities, and GetPrinterById attaches them to each printer it returns. MergePrinters, AutoMerge
 * and the learning methods all depend on those stored rules and end in repo.Merge or repo.Update.
 * Spooler queries use QueueService to find the queue's server, then call that server's services
 * URL through WebApiServiceFactory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The printers clients report and print to (table Printer, through the printer repository),
    /// written from the client web API's calls (PrintersController, JobsController); 001's and 004's
    /// PrinterService are other designs (see README). A printer is known by its MAC address, else
    /// by its host and name. Each call opens its own unit of work. The admin site's printers
    /// screen lists (Search), shows, updates and deletes them. The members nothing in the
    /// build calls (logical printer matching, device searches, local devices) answer
    /// NotSupportedException.
    /// </summary>
    public class PrinterService : BaseService, IPrinterService
    {
        /// <summary>
        /// Builds its own factories; the second constructor lets a caller supply them instead.
        /// </summary>
        public PrinterService()
            : base(new UnitOfWorkFactory(), new RepositoryFactory())
        {
        }

        public PrinterService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
        }

        /// <summary>
        /// The factory's Read decides which unit of work the function runs in. The function's
        /// result is passed straight back to the caller.
        /// </summary>
        private T Printers<T>(Func<IPrinterRepository, T> use)
        {
            return _unitOfWorkFactory.Read(_repositoryFactory, use);
        }

        /// <summary>
        /// The returned ValidateResult is always a new one and carries nothing from the action. An
        /// action such as repo.Delete(id) has its own return value dropped, so a failed write shows
        /// only as an exception from Write.
        /// </summary>
        private ValidateResult Printers(Action<IPrinterRepository> use)
        {
            _unitOfWorkFactory.Write(_repositoryFactory, use);
            return new ValidateResult();
        }

        /// <summary>
        /// The printer with the match rules stored for it (table PrinterMatch; none stored: empty rules).
        /// </summary>
        public Printer GetPrinterById(int id)
        {
            // This read and the match read below run in separate units of work.
            var printer = Printers(repo => repo.Get(id));
            // For an unknown id, null is returned and PrinterMatch is never queried.
            if (printer != null)
                printer.PrinterMatch = Entities(db => ReadMatch(db.Database.Connection, id));
            return printer;
        }

        public Printer Get(int id)
        {
            return GetPrinterById(id);
        }

        private static PrinterMatch ReadMatch(System.Data.Common.DbConnection connection, int id)
        {
            // The command runs on the context's own connection, which EF may leave closed between
            // queries, so it is opened here when needed.
            if (connection.State != System.Data.ConnectionState.Open)
                connection.Open();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT DeviceMatch, HostMatch, PortMatch, ModelMatch, ConnectionTypes FROM PrinterMatch WHERE DeviceId = @id";
                command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@id", id));
                // With no row, an empty PrinterMatch comes back, and its Validate() returns null
                // elsewhere in this class. A NULL text column becomes null through the as-cast.
                using (var row = command.ExecuteReader())
                    return !row.Read() ? new PrinterMatch() : new PrinterMatch { DeviceMatch = row[0] as string, HostMatch = row[1] as string, PortMatch = row[2] as string, ModelMatch = row[3] as string, ConnectionTypes = Convert.ToInt32(row[4]) };
            }
        }

        /// <summary>
        /// Only works when the factory yields a BrareTraUnitOfWork, since any other IUnitOfWork
        /// fails the cast. The unit of work is disposed once use returns, so use must fully
        /// materialise its result; this is why callers put ToList inside the lambda.
        /// </summary>
        private T Entities<T>(Func<BrareTraEntities, T> use)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return use(((BrareTraUnitOfWork)unitOfWork).DataContext);
        }

        /// <summary>
        /// Stores the rules that reported printers are matched on for the printer (at least one of
        /// its four patterns set); with runAutoMerge, the printers they now match are merged into it.
        /// </summary>
        public ValidateResult UpdatePrinterMatching(int id, PrinterMatch match, bool runAutoMerge)
        {
            // Validate() returning null means no pattern is set, which is turned into a failure. A
            // non-null result is used as it stands and may itself be a failure.
            var result = match.Validate() ?? new ValidateResult(false, "Must at least match one field.");
            if (!result.Success)
                return result;
            // SQLite's INSERT OR REPLACE removes a row that clashes on a unique constraint before
            // inserting. When DeviceId is unique, a second call therefore replaces the earlier
            // rules.
            Entities(db => db.Database.ExecuteSqlCommand("INSERT OR REPLACE INTO PrinterMatch (DeviceId, DeviceMatch, HostMatch, PortMatch, ModelMatch, ConnectionTypes) VALUES (@id, @device, @host, @port, @model, @types)",
                new System.Data.SQLite.SQLiteParameter("@id", id), new System.Data.SQLite.SQLiteParameter("@device", match.DeviceMatch),
                new System.Data.SQLite.SQLiteParameter("@host", match.HostMatch), new System.Data.SQLite.SQLiteParameter("@port", match.PortMatch),
                new System.Data.SQLite.SQLiteParameter("@model", match.ModelMatch), new System.Data.SQLite.SQLiteParameter("@types", match.ConnectionTypes)));
            // Runs after the write so that AutoMerge, which re-reads the printer, sees the rules
            // just stored.
            if (runAutoMerge)
                AutoMerge(GetPrinterById(id));
            return result;
        }

        public string GetPrinterDisplayName(Printer printer)
        {
            // Example: Host "srv" with Name "P1" gives \\srv\P1, while an empty Host gives just
            // "P1".
            return string.IsNullOrEmpty(printer.Host) ? printer.Name : string.Format(@"\\{0}\{1}", printer.Host, printer.Name);
        }

        public Printer FindExistingPrinter(Printer printerToMatch, bool deepLoad = false)
        {
            // Returns the first stored printer of the same identity, or null when there is none.
            return FindPrintersWithIdentity(printerToMatch).FirstOrDefault();
        }

        /// <summary>
        /// The stored printers of the printer's identity (Printer.UniqueDeviceID): those of its MAC
        /// address when it has one, else those of its host and name.
        /// </summary>
        public List<Printer> FindPrintersWithIdentity(Printer printer)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var printers = ((BrareTraUnitOfWork)unitOfWork).DataContext.Printers;
                // A MAC address that is set decides alone, compared exactly; host and name are
                // then ignored.
                if (!string.IsNullOrWhiteSpace(printer.MACAddress))
                    return printers.Where(p => p.MACAddress == printer.MACAddress).ToList();
                // Host and name are compared lowercased, with null taken as "". A printer with
                // Host null and Name "P1" therefore matches a stored Host "" with Name "p1".
                var host = (printer.Host ?? "").ToLower();
                var name = (printer.Name ?? "").ToLower();
                return printers.Where(p => (p.Host ?? "").ToLower() == host && (p.Name ?? "").ToLower() == name).ToList();
            }
        }

        /// <summary>Whether a job was printed to the printer or a queue prints to it.</summary>
        public bool IsInUse(int id)
        {
            // The queue check is made only when the printer has no jobs.
            return Printers(repo => repo.PrinterHasJobs(id) || repo.PrinterBelongsToQueue(id));
        }

        public ValidateResult MatchCreatePrinter(ref Printer printerToMatch, bool deepLoad = false)
        {
            // Through the ref, the caller's variable becomes the stored printer when one of the
            // same identity exists. Otherwise the printer passed in is validated and saved.
            var existing = FindExistingPrinter(printerToMatch, deepLoad);
            if (existing != null)
            {
                printerToMatch = existing;
                return new ValidateResult();
            }
            return Create(printerToMatch);
        }

        public ValidateResult Create(Printer printer, bool validate = true)
        {
            var result = new ValidateResult();
            // A missing name yields one error and skips printer.Validate(), so its errors are not
            // added on top.
            if (validate && string.IsNullOrWhiteSpace(printer.Name))
                result.AddError("Printer Name is required.", "Name");
            else if (validate)
                result.Merge(printer.Validate());
            if (!result.Success)
                return result;

            // A CompanyId of 0 is stored as company 1.
            if (printer.CompanyId == 0)
                printer.CompanyId = 1;
            // Uses local time; Update and SetLastJobTime do the same.
            printer.DateModified = DateTime.Now;
            Printers(repo => repo.Create(printer));
            return result;
        }

        public ValidateResult<Printer> Add(Printer printer)
        {
            // Data is set before Create runs, so the caller gets the printer back whether or not
            // validation passes.
            var result = new ValidateResult<Printer> { Data = printer };
            result.Merge(Create(printer));
            return result;
        }

        public PrinterListItem GetPrinterAsListItem(int id)
        {
            return Printers(repo => repo.GetListItem(id));
        }

        public LogicalPrinter GetLogicalPrinterById(int id)
        {
            throw new NotSupportedException();
        }

        public List<LogicalPrinter> ListLogicalPrinterByPhysicalDeviceId(int id)
        {
            // Unlike the other logical-printer members, this one is answered by the repository.
            return Printers(repo => repo.ListLogicalPrinterByPhysicalDeviceId(id));
        }

        /// <summary>
        /// Printers whose name, host or port hold the filter text, of the profile (when above 0)
        /// and connection type (when one of the type's values) asked for, ordered by name.
        /// </summary>
        public List<PrinterListItem> Search(PrinterSearchCriteria criteria, PagingInfo pageInfo, out int numberOfPrinters)
        {
            // An out parameter can't be captured by the lambda, so it writes a local that is
            // copied out afterwards.
            int count = 0;
            var found = Printers(repo => repo.ListItemsForSearch(criteria, pageInfo, out count));
            numberOfPrinters = count;
            return found;
        }

        public List<PrinterListItem> ListPrintersForTypeahead(int companyId, PagingInfo pager, string searchTerm)
        {
            int total;
            // A null search term becomes "", and results are limited to the given company.
            List<PrinterListItem> printers = Search(new PrinterSearchCriteria(searchTerm ?? "") { CompanyId = companyId }, pager, out total);
            // Search does not touch the pager, so the total is written onto it here.
            pager.TotalItems = total;
            return printers;
        }

        /// <summary>
        /// The printers Search finds for the text (any profile and connection) that no queue prints to.
        /// </summary>
        public List<PrinterListItem> FilterNonQueue(string filterText, PagingInfo pageInfo, out int totalCount)
        {
            int count = 0;
            var found = Printers(repo => repo.ListItemsNonQueue(filterText, pageInfo, out count));
            totalCount = count;
            return found;
        }

        /// <summary>
        /// The status the queue's print server reports for the queue's printer; NotAvailable when
        /// the queue, its server or the printer is unknown, ServerOffline when the server can't be reached.
        /// </summary>
        public async System.Threading.Tasks.Task<APIResult<ClientServices.SpoolPrinterStatus>> QuerySpoolerStatusAsync(int queueId)
        {
            // A queue that isn't found leaves server null, which leads to the NotFound result
            // below.
            var queues = new QueueService(_unitOfWorkFactory, _repositoryFactory);
            var queue = queues.GetQueue(queueId, false);
            var server = queue == null ? null : queues.GetQueueServer(queue.QueueServerId);
            if (server == null)
                return new APIResult<ClientServices.SpoolPrinterStatus>(System.Net.HttpStatusCode.NotFound, "The queue " + queueId + " or its print server could not be found.", ClientServices.SpoolPrinterStatus.NotAvailable);

            var printer = await new ClientServices.WebApiServiceFactory().CreateSpoolPrinterService(server.ServicesUrl).GetPrinterInfoAsync(queue.PrintSpoolName).ConfigureAwait(false);
            // When the server answers without data, its HTTP status and message are passed on. A
            // NotFound answer maps to NotAvailable and any other to ServerOffline.
            if (printer.Data != null)
                return new APIResult<ClientServices.SpoolPrinterStatus> { Data = printer.Data.Status };
            return new APIResult<ClientServices.SpoolPrinterStatus>(printer.HttpStatus, printer.ErrorMessage,
                printer.NotFound ? ClientServices.SpoolPrinterStatus.NotAvailable : ClientServices.SpoolPrinterStatus.ServerOffline);
        }

        /// <summary>
        /// The printers each print server reports (with their status), by server id; null for a
        /// server without a services address or that doesn't answer.
        /// </summary>
        public async System.Threading.Tasks.Task<Dictionary<int, List<ClientServices.SpoolPrinter>>> QueryMultipleSpoolerStatusesAsync(List<int> serverIds)
        {
            var queues = new QueueService(_unitOfWorkFactory, _repositoryFactory);
            var statuses = new Dictionary<int, List<ClientServices.SpoolPrinter>>();
            // Servers are asked one after another, each awaited before the next. A repeated id
            // simply overwrites its own entry.
            foreach (var id in serverIds)
            {
                var server = queues.GetQueueServer(id);
                // An unknown server, or one with no services URL, gets a null entry. A server that
                // gives no data also ends up with null.
                statuses[id] = string.IsNullOrEmpty(server?.ServicesUrl) ? null
                    : (await new ClientServices.WebApiServiceFactory().CreateSpoolPrinterService(server.ServicesUrl).GetPrintersAsync().ConfigureAwait(false)).Data;
            }
            return statuses;
        }

        /// <summary>
        /// The print server's shared printers (not its own queues) that the search finds, through
        /// its spool printer services; the user settings take no part here. Null when the server
        /// has no services address or doesn't answer.
        /// </summary>
        public async System.Threading.Tasks.Task<APIResult<ClientServices.SpoolPrinterSearchResult>> SearchAsync(ApiServer server, object userSettings, string search, int skip, int take)
        {
            // Returns null rather than a failed APIResult when there is no server or URL.
            if (string.IsNullOrEmpty(server?.ServicesUrl))
                return null;
            // The page index comes from integer division. Example: skip 40 with take 20 gives page
            // 2, skip 30 with take 20 gives page 1 (rows from 20), and take 0 gives page 0 with no
            // division by zero.
            var found = await new ClientServices.WebApiServiceFactory().CreateSpoolPrinterService(server.ServicesUrl).SearchPrintersAsync(new ClientServices.SpoolPrinterSearchCriteria
            {
                SearchFor = search,
                QueueServerId = server.ApiServerId,
                PagingInfo = new PagingInfo { PageSize = take, PageIndex = take > 0 ? skip / take : 0 }
            }).ConfigureAwait(false);
            if (found.Data == null)
                return null;
            // The caller's skip and take are echoed onto the result as given, not the page
            // actually fetched.
            found.Data.Skip = skip;
            found.Data.Take = take;
            return found;
        }

        public bool IsQueueTypeMobile(int queueType)
        {
            return queueType == ApiServer.MobileQueueType;
        }

        /// <summary>
        /// The printers installed on the spooler of the server of that host name (or at that
        /// address), shared or not; empty when it has none or doesn't answer in time.
        /// </summary>
        public List<ClientServices.SpoolPrinter> RetrieveInstalledSpoolers(string serverName, int timeout)
        {
            var server = new QueueService(_unitOfWorkFactory, _repositoryFactory).GetQueueServer(serverName);
            // When no known server has this name, the name itself is used as the URL if it is an
            // absolute URI; otherwise the method returns an empty list.
            var url = server?.ServicesUrl ?? (Uri.IsWellFormedUriString(serverName, UriKind.Absolute) ? serverName : null);
            if (string.IsNullOrEmpty(url))
                return new List<ClientServices.SpoolPrinter>();
            // timeout is in milliseconds and is applied to this one client.
            var client = new ClientServices.WebApiServiceFactory().CreateWebApiService(new ApiServer { ServicesUrl = url }, new MilliSeconds(timeout));
            // Blocks the calling thread until the server answers or the timeout ends; missing data
            // becomes an empty list.
            return client.GetPrintersAsync().ConfigureAwait(false).GetAwaiter().GetResult().Data ?? new List<ClientServices.SpoolPrinter>();
        }

        public string CreateDisplayName(ClientServices.SpoolPrinter spool)
        {
            // Example: Name "P1" with ShareName "S" gives "P1 (S)", while an empty ShareName, or
            // one equal to the name, gives "P1".
            return string.IsNullOrEmpty(spool.ShareName) || spool.ShareName == spool.Name ? spool.Name : spool.Name + " (" + spool.ShareName + ")";
        }

        public List<DeviceListItem> SearchDevices(PrinterSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            throw new NotSupportedException();
        }

        public ValidateResult MatchCreatePrinter(ref Printer printerToMatch, LogicalPrinterInfo logicalInfo, ref LogicalPrinter logicalPrinter, bool deepLoad = false)
        {
            throw new NotSupportedException();
        }

        public Queue GetMatchingQueue(Printer physicalPrinter, LogicalPrinter logicalPrinter)
        {
            throw new NotSupportedException();
        }

        public ValidateResult AddToGroup(int id, int groupId)
        {
            return Printers(repo => repo.AddToGroup(id, groupId));
        }

        public ValidateResult Update(Printer printer)
        {
            var result = new ValidateResult();
            // Unlike Create, nothing is validated here; only the modified time is set before the
            // write.
            printer.DateModified = DateTime.Now;
            Printers(repo => repo.Update(printer));
            return result;
        }

        public void SetLastJobTime(int id)
        {
            Printers(repo => repo.UpdateLastJob(id, DateTime.Now));
        }

        public ValidateResult Delete(int id)
        {
            return Printers(repo => repo.Delete(id));
        }

        public ValidateResult Remove(int id)
        {
            return Delete(id);
        }

        public ValidateResult DeleteLogical(int id)
        {
            throw new NotSupportedException();
        }

        public ValidateResult RemoveFromGroup(int id, int groupId)
        {
            return Printers(repo => repo.RemoveFromGroup(id, groupId));
        }

        public int GetPrinterMatchAccuracy(int printerId, int otherPrinterId)
        {
            // Each id is loaded separately, match rules included, and a missing printer scores 0.
            Printer printer = GetPrinterById(printerId), other = GetPrinterById(otherPrinterId);
            if (printer == null || other == null)
                return 0;
            // Only fields set on at least one of the two printers are counted. The score is the
            // integer percentage of those fields that are equal, ignoring case. Example: equal
            // Name and Host, different Port, no model on either, MAC on one only gives 2 equal of
            // 4 counted, so 50.
            var fields = new Func<Printer, string>[] { p => p.Name, p => p.Host, p => p.Port, p => p.ManufacturerModel, p => p.MACAddress }
                .Where(f => !string.IsNullOrEmpty(f(printer)) || !string.IsNullOrEmpty(f(other))).ToList();
            return fields.Count == 0 ? 0 : 100 * fields.Count(f => string.Equals(f(printer), f(other), StringComparison.OrdinalIgnoreCase)) / fields.Count;
        }

        public ValidateResult MergePrinters(int printerId, int otherPrinterId)
        {
            // Rejects merging a printer with itself or with an id that doesn't exist.
            if (printerId == otherPrinterId || GetPrinterById(printerId) == null || GetPrinterById(otherPrinterId) == null)
                return new ValidateResult(false, "Choose two printers to merge.");
            // The second printer is merged into the first, so printerId is the one kept.
            MergePrinter(otherPrinterId, printerId, PAPrintMergeType.Manual);
            return new ValidateResult();
        }

        public ValidateResult Update(int id, Printer changes)
        {
            var printer = GetPrinterById(id);
            if (printer == null)
                return new ValidateResult(false, "The printer could not be found.");
            // Only EnhancedColorMatchingQuality is taken from changes; every other field keeps its
            // stored value.
            printer.EnhancedColorMatchingQuality = changes.EnhancedColorMatchingQuality;
            return Update(printer);
        }

        public PrinterDeviceList List(PrinterSearchCriteria criteria, PagingInfo paging)
        {
            // With no criteria, the pager's term is the filter. A connection type of -1 is not one
            // of the type's values, so Search applies no connection filter.
            var found = Search(criteria ?? new PrinterSearchCriteria { FilterText = paging.Term, ConnectionType = (PAPrintConnectType)(-1) }, paging, out int total);
            return new PrinterDeviceList
            {
                TotalCount = total,
                Items = found.Select(item => GetPrinterById(item.DeviceId)).Where(p => p != null).Select(p => new PrinterDeviceListItem
                {
                    Printer = p,
                    PrinterName = p.Name,
                    PrinterDescription = p.Location,
                    DevicePortNumber = p.IpPort,
                    Device = new PrintDevice { IPv4Address = p.IPAddress, MakeAndModel = p.ManufacturerModel, DeviceClassId = (int)BusinessLogic.PrintDeviceClass.Printer }
                }).ToList()
            };
        }

        public void LearningUpdatePrinter(int id)
        {
            var printer = GetPrinterById(id);
            // Acts only when the printer has no rules yet, seeding them from its own name and host
            // without merging. The result of UpdatePrinterMatching is not checked.
            if (printer != null && printer.PrinterMatch.Validate() == null)
                UpdatePrinterMatching(id, new PrinterMatch { DeviceMatch = printer.Name, HostMatch = printer.Host }, false);
        }

        public void LearningUpdatePrinterProfile(int id)
        {
            var printer = GetPrinterById(id);
            // Without stored rules there is nothing to match on, so nothing changes.
            if (printer == null || printer.PrinterMatch.Validate() == null)
                return;
            // Candidates are read untracked, and each matched printer is then saved through its
            // own repository write with the source printer's profile.
            foreach (var other in Entities(db => db.Printers.AsNoTracking().Where(p => p.DeviceId != id).ToList()).Where(printer.PrinterMatch.Matches))
            {
                other.PrintProfileId = printer.PrintProfileId;
                Update(other);
            }
        }

        /// <summary>
        /// Merges into the printer every other printer its stored match rules match.
        /// </summary>
        public void AutoMerge(Printer printer)
        {
            // The rules are re-read from the database rather than taken from the printer passed
            // in. An id that no longer exists makes GetPrinterById return null, which then throws
            // here.
            var match = GetPrinterById(printer.DeviceId).PrinterMatch;
            foreach (var other in Entities(db => db.Printers.AsNoTracking().Where(p => p.DeviceId != printer.DeviceId).ToList()).Where(match.Matches))
                MergePrinter(other.DeviceId, printer.DeviceId, PAPrintMergeType.Automatch);
        }

        public void MergePrinter(int mergeFromDeviceId, int mergeToDeviceId, PAPrintMergeType mergeType)
        {
            // mergeFromDeviceId is merged into mergeToDeviceId.
            Printers(repo => repo.Merge(mergeFromDeviceId, mergeToDeviceId, mergeType));
        }

        public DMLocalDeviceIdList LocalPrinterIdList(string deviceFilter)
        {
            throw new NotSupportedException();
        }

        public DMLocalDeviceInfoList GetLocalDeviceInfoList(int[] ids)
        {
            throw new NotSupportedException();
        }

        public DMLocalDeviceInfoList GetLocalDeviceInfoForSiteByIds(Guid guidSite, int[] ids)
        {
            // Null ids count as an empty list; only locally connected printers are kept for the
            // site's list.
            var printers = Printers(repo => repo.ListSelectLocalPrinters((ids ?? new int[0]).ToList()));
            return DMLocalDeviceInfoList.ForSite(guidSite, printers.Where(p => p.ConnectionType == PAPrintConnectType.Local));
        }
    }
}
