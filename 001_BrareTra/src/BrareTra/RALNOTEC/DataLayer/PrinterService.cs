/*
 * Manages printer and copier device records in the data layer. It covers key lookups, searches
 * that join printer and copier results under the current user's view permissions, create and
 * update with validation, status-based deletes, group membership, and matching incoming printers
 * against stored devices so the two can be merged. Most public methods open their own unit of work
 * from the factory and dispose it before returning, so a public method that calls another (Delete
 * calling Update, MatchCreatePrinter calling Create) spreads its work over separate units of work.
 * Merging runs through MergePrinters, which moves device settings, meters, usage filters and the
 * logical printer link between two Printer entities. FindAndUpdateLogicalPrinter and
 * MergeLogicalPrinter decide which logical printer a physical one ends up tied to. A unique-key
 * violation on save is reported as a DeviceUid validation error rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NLog;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataAccess;
using BrareTra.RALNOTEC.Models;
using EntityFramework = System.Data.Entity.Infrastructure;
using System.Net.Http;
using System.Data.Entity;

namespace BrareTra.RALNOTEC.DataLayer
{
    public partial class PrinterService : IPrinterService
    {
        /// <summary>
        /// Creates the unit of work that each data operation opens and disposes; it stays null when
        /// the parameterless constructor is used.
        /// </summary>
        private readonly IUnitOfWorkFactory unitOfWorkFactory;
        /// <summary>
        /// Builds repositories bound to the unit of work passed in, so repositories created inside
        /// one using block work against the same unit.
        /// </summary>
        private readonly IRepositoryFactory repositoryFactory;
        /// <summary>
        /// One logger shared by all instances, used for the merge debug trace and the group failure
        /// messages.
        /// </summary>
        private static ILogger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Static instance through which the logical-printer helpers call
        /// BuildLogicalPrinterLookup, GetLogicalPrinterById, FindPrinterByLogicalId and
        /// CreateWithLogicalPrinter instead of using this; being static, it is shared by every
        /// instance.
        /// </summary>
        private static PrinterService _printerService;

        /// <summary>
        /// Leaves both factories unset, so any method here that opens a unit of work or builds a
        /// repository needs the two-argument constructor instead.
        /// </summary>
        public PrinterService()
        {
        }

        /// <summary>
        /// Stores the two factories that every database-touching method below depends on.
        /// </summary>
        public PrinterService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
            this.unitOfWorkFactory = unitOfWorkFactory;
            this.repositoryFactory = repositoryFactory;
        }

        /// <summary>
        /// Reads one printer by key inside a short-lived unit of work, which is disposed before the
        /// entity reaches the caller.
        /// </summary>
        public Printer GetPrinterById(int id)
        {
            using (var uow = this.unitOfWorkFactory.Create())
            {
                var repository = this.repositoryFactory.CreateRepository<IPrinterRepository>(uow);
                return repository.GetById(id);
            }
        }

        /// <summary>
        /// Loads a logical printer with "printers" passed as the include argument, returning null
        /// through FirstOrDefault when no row has the Id.
        /// </summary>
        public LogicalPrinter GetLogicalPrinterById(int id)
        {
            using (var uow = this.unitOfWorkFactory.Create())
            {
                var repository = this.repositoryFactory.CreateRepository<ILogicalPrinterRepository>(uow);
                return repository.Get(x => x.Id == id, null, "printers").FirstOrDefault();
            }
        }

        /// <summary>
        /// Finds the list item for one device by running an unfiltered search over the whole range
        /// and picking the match in memory. First throws InvalidOperationException when no returned
        /// printer or copier has the Id, which includes a device whose category the current user
        /// may not view.
        /// </summary>
        public PrinterListItem GetPrinterAsListItem(int id)
        {
            // StartIndex 1 to int.MaxValue asks for the full range; the count returned through out
            // is not used.
            var printerList = Search(new PrinterSearchCriteria(), new PagingInfo() { StartIndex = 1, EndIndex = int.MaxValue }, out int count);

            return printerList.First(x => x.Id == id);
        }

        /// <summary>
        /// Merges the printer and copier searches into one list. The category in the criteria and
        /// the current user's view permissions decide which of the two DataProvider queries run,
        /// and totalCount is the sum of the counts those queries report.
        /// </summary>
        public List<PrinterListItem> Search(PrinterSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            // Copiers are queried unless the request is for printers only, and even then only when
            // the category is Unknown or the user holds the copier-view permission.
            var shouldIncludeCopiers = criteria.DeviceCategoryTypeUid != (int)PAPrintDeviceCategoryType.Printers
                && (
                    criteria.DeviceCategoryTypeUid == (int)PAPrintDeviceCategoryType.Unknown
                    || UserSessionInfo.CurrentUser.HasPrintSecurityPermissions(UserSessionInfo.PERM_PRINTSECURITY_COPIER_VIEW));

            // Printers are queried unless the request is for copiers only, and then only when the
            // category value is 0 or the user holds the printer-view permission. For example, a
            // Copiers request never runs the printer query.
            var shouldIncludePrinters = criteria.DeviceCategoryTypeUid != (int)PAPrintDeviceCategoryType.Copiers
                && (
                    criteria.DeviceCategoryTypeUid == 0
                    || UserSessionInfo.CurrentUser.HasPrintSecurityPermissions(UserSessionInfo.PERM_PRINTSECURITY_PRINTER_VIEW));

            int copiersCount = 0;
            // A skipped query leaves its count at 0 and contributes an empty list, so totalCount
            // only covers the categories actually searched. Both queries receive the same paging
            // window, each applying it on its own.
            var copiers = shouldIncludeCopiers ? DataProvider.SearchCopierList(criteria, pageInfo, out copiersCount) : new List<CopierListItem>();

            int printersCount = 0;
            var printers = shouldIncludePrinters ? DataProvider.SearchPrinterList(criteria, pageInfo, out printersCount) : new List<PrinterListItem>();

            totalCount = copiersCount + printersCount;

            var joinedList = new List<PrinterListItem>();
            joinedList.AddRange(printers);
            joinedList.AddRange(copiers);

            // OrderBy is a stable sort, so within one category value the printers added first stay
            // ahead of the copiers, and each keeps the order its query returned.
            return joinedList.OrderBy(x => x.DeviceCategoryTypeUid).ToList();
        }

        /// <summary>
        /// Passes the filter text and paging straight to DataProvider.FilterNonQueue and reports
        /// its count unchanged.
        /// </summary>
        public List<PrinterListItem> FilterNonQueue(string filterText, PagingInfo pageInfo, out int totalCount)
        {
            int printersCount = 0;
            var printers = DataProvider.FilterNonQueue(filterText, pageInfo, out printersCount);

            totalCount = printersCount;
            return printers;
        }

        /// <summary>
        /// Builds a device list from Search, then pages it in memory. Only DeviceName and a
        /// Printers or Copiers category are copied into fresh criteria, one large window is
        /// fetched, and the result is sliced by the caller's StartIndex and EndIndex used as
        /// zero-based positions.
        /// </summary>
        public List<DeviceListItem> SearchDevices(PrinterSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            // Any other category value in the incoming criteria is dropped, leaving the default of
            // a new PrinterSearchCriteria, so Search decides by permissions alone.
            var searchCriteria = new PrinterSearchCriteria();
            searchCriteria.DeviceName = criteria.DeviceName;

            if (criteria.DeviceCategoryTypeUid == (int)PAPrintDeviceCategoryType.Printers)
                searchCriteria.DeviceCategoryTypeUid = (int)PAPrintDeviceCategoryType.Printers;

            if (criteria.DeviceCategoryTypeUid == (int)PAPrintDeviceCategoryType.Copiers)
                searchCriteria.DeviceCategoryTypeUid = (int)PAPrintDeviceCategoryType.Copiers;

            // Fetches window 0 to 10000 in one call; the search's own total count is discarded and
            // replaced below.
            var pageInfo2 = new PagingInfo(0, 10000);
            int totalCount2;
            var sublist = this.Search(searchCriteria, pageInfo2, out totalCount2);

            // totalCount is the number of items Search actually returned, not the total reported
            // by the data provider, so it is bounded by what that one window yields.
            totalCount = sublist.Count;
            // When StartIndex is not below EndIndex, no slicing happens and the whole list is
            // returned.
            if (pageInfo.StartIndex < pageInfo.EndIndex)
            {
                // take is the window width, cut short at the end of the list. With Count 25:
                // StartIndex 10 and EndIndex 19 give min(10, 15) = 10 items; StartIndex 20 and
                // EndIndex 29 give min(10, 5) = 5; StartIndex 30 gives a negative take and an
                // empty list.
                var take = Math.Min((pageInfo.EndIndex - pageInfo.StartIndex) + 1, sublist.Count - pageInfo.StartIndex);
                sublist = take > 0 ? sublist.GetRange(pageInfo.StartIndex, take) : new List<PrinterListItem>();
            }

            // Each item is projected to a DeviceListItem carrying only icon, category, name and
            // Id.
            return sublist.Select(p => new DeviceListItem()
            {
                IconUrl = p.IconUrl,
                DeviceCategoryTypeUid = p.DeviceCategoryTypeUid,
                DeviceName = p.Name,
                Id = p.Id
            }).ToList();
        }

        /// <summary>
        /// Inserts a printer and saves it in its own unit of work. Validation can run before the
        /// insert when validate is true, and always runs again after the save. A unique-key
        /// violation reported by SQL Server becomes a DeviceUid validation error instead of an
        /// exception.
        /// </summary>
        public ValidateResult Create(Printer printer, bool validate = true)
        {
            using (var uow = this.unitOfWorkFactory.Create())
            {
                List<ValidationError> errors;
                // With validate false, an entity that fails validation is still inserted and
                // saved; the post-save check below then returns its errors with a false result.
                if (validate)
                {
                    errors = ValidationExtensions.ValidateEntity(printer).ValidationErrors;
                    if (errors.Count != 0)
                        return new ValidateResult(false, errors);
                }

                var repository = this.repositoryFactory.CreateRepository<IPrinterRepository>(uow);
                repository.Insert(printer);
                try
                {
                    // After a successful save, Entity Framework has filled in the inserted
                    // printer's Id, which MatchCreatePrinter then uses to reload it.
                    uow.SaveChanges();
                }
                catch (EntityFramework.DbUpdateException ex)
                {
                    // The SQL error is read from the second-level inner exception of the
                    // DbUpdateException and recognised by its message text.
                    var innerEx = ex.InnerException.InnerException;
                    if (innerEx.GetType() == typeof(System.Data.SqlClient.SqlException))
                        if (innerEx.Message.Contains("UNIQUE KEY constraint"))
                        {
                            errors = new List<ValidationError>();
                            errors.Add(ValidationExtensions.BuildValidationError("DeviceUid", printer.DeviceUid, @GlobalResources.ValidationDescriptions.DeviceUidUnique, ValidationErrorType.System));
                            return new ValidateResult(false, errors);
                        }

                    // Any other update failure, including a different SQL error, is rethrown to
                    // the caller.
                    throw ex;
                }

                // The printer is validated again after saving, so the returned result reflects the
                // persisted entity; the row is already stored even when this returns false.
                errors = ValidationExtensions.ValidateEntity(printer).ValidationErrors;
                if (errors.Count == 0)
                    return new ValidateResult(true, ResultSeverityType.Info, @GlobalResources.Alerts.PrinterCreateSuccess);

                return new ValidateResult(false, errors);
            }
        }

        /// <summary>
        /// Validates first and returns without touching the database when there are errors. It then
        /// merges the printer with a matching stored device before updating and saving, and turns a
        /// unique-key violation into a DeviceUid error just as Create does.
        /// </summary>
        public ValidateResult Update(Printer printer)
        {
            using (var uow = this.unitOfWorkFactory.Create())
            {
                var repository = this.repositoryFactory.CreateRepository<IPrinterRepository>(uow);

                var errors = ValidationExtensions.ValidateEntity(printer).ValidationErrors;
                if (errors.Count != 0)
                    return new ValidateResult(false, errors);

                // Looks for another stored device matching this one's identifiers; when one is
                // found, settings, meters and logical printer links move between the two before
                // the update.
                Printer newPrinter = this.MergeWithExistingPrinter(printer, repository);

                // Logs whether the merge returned a different object from the one passed in.
                logger.Debug("Validate: " + (newPrinter != printer).ToString());

                // Fields and policies are re-pointed to the merge result's Id only when its Id
                // differs from the incoming printer's Id.
                if (printer.Id != newPrinter.Id)
                {
                    if (newPrinter.Fields.Count() > 0)
                        newPrinter.Fields.ForEach(ua => ua.PrinterId = newPrinter.Id);
                    if (newPrinter.Policies.Count() > 0)
                        newPrinter.Policies.ForEach(ua => ua.DeviceId = newPrinter.Id);
                }

                repository.Update(newPrinter);
                try
                {
                    uow.SaveChanges();
                }
                catch (System.Data.Entity.Infrastructure.DbUpdateException ex)
                {
                    var innerEx = ex.InnerException.InnerException;
                    if (innerEx.GetType() == typeof(System.Data.SqlClient.SqlException))
                        if (innerEx.Message.Contains("UNIQUE KEY constraint"))
                        {
                            errors = new List<ValidationError>();
                            errors.Add(ValidationExtensions.BuildValidationError("DeviceUid", printer.DeviceUid, @GlobalResources.ValidationDescriptions.DeviceUidUnique, ValidationErrorType.System));
                            return new ValidateResult(false, errors);
                        }

                    throw ex;
                }

                // The post-save check mirrors Create: a success message when clean, otherwise the
                // errors.
                errors = ValidationExtensions.ValidateEntity(printer).ValidationErrors;
                if (errors.Count == 0)
                    return new ValidateResult(true, ResultSeverityType.Info, @GlobalResources.Alerts.PrinterUpdateSuccess);

                return new ValidateResult(false, errors);
            };
        }

        /// <summary>
        /// Stamps the printer's last job time with the local clock (DateTime.Now, not UTC) and
        /// saves immediately.
        /// </summary>
        public void SetLastJobTime(int printerId)
        {
            using (var uow = this.unitOfWorkFactory.Create())
            {
                var repository = this.repositoryFactory.CreateRepository<IPrinterRepository>(uow);
                repository.GetById(printerId).LastJobPrintTime = DateTime.Now;
                uow.SaveChanges();
            }
        }

        /// <summary>
        /// Marks the printer, a logical printer it is the only member of, and its meters with
        /// status 4 rather than removing rows. Each Update and CreateLogicalPrinter call runs in
        /// its own unit of work, and the caller gets the result of the final Update.
        /// </summary>
        public ValidateResult Delete(int id)
        {
            using (var uow = this.unitOfWorkFactory.Create())
            {
                // The entity comes from GetPrinterById's own, already disposed unit of work, so
                // the changes made to it here are persisted by the Update calls below.
                var printer = this.GetPrinterById(id);

                printer.Status = 4;

                // The first Update saves the new status before the logical printer is handled.
                this.Update(printer);
                // The logical printer is marked too only when this printer is the sole physical
                // printer of its first logical printer; with two attached printers the logical
                // printer is left as is.
                if (printer.LogicalPrinters.Count > 0 && printer.LogicalPrinters.FirstOrDefault().Printers.Count == 1)
                {
                    var logicalPrinter = this.GetLogicalPrinterById(printer.LogicalPrinters.FirstOrDefault().Id);

                    logicalPrinter.Status = 4;

                    // CreateLogicalPrinter calls the repository's Update, so here it saves the
                    // changed status of an existing logical printer.
                    this.CreateLogicalPrinter(logicalPrinter);
                }

                // Meter statuses change in memory and are saved by the second Update, whose
                // validation result is returned.
                foreach (var meter in printer.Meters)
                {
                    meter.Status = 4;
                }

                return this.Update(printer);
            }
        }

        /// <summary>
        /// Detaches every printer from the logical printer and then deletes it, reporting success
        /// whenever no exception is thrown.
        /// </summary>
        public ValidateResult DeleteLogical(int id)
        {
            using (var uow = this.unitOfWorkFactory.Create())
            {
                var printerRepository = this.repositoryFactory.CreateRepository<IPrinterRepository>(uow);
                var logicalPrinterRepository = this.repositoryFactory.CreateRepository<ILogicalPrinterRepository>(uow);

                foreach (var printers in printerRepository.Get(p => p.LogicalPrinterId == id))
                {
                    printers.LogicalPrinterId = null;
                }
                // Committing the cleared links before the delete means no printer row still refers
                // to the logical printer's id when it is removed.
                printerRepository.Commit();

                logicalPrinterRepository.Delete(id);
                logicalPrinterRepository.Commit();

                return new ValidateResult(true, ResultSeverityType.Info, @GlobalResources.Alerts.PrinterDeleteSuccess);

            }
        }

        /// <summary>
        /// Merges two stored devices by Id in one unit of work. MergePrinters moves the target's
        /// settings onto the source, and the source's meters, usage filters and logical printer
        /// link onto the target; both are then updated and saved together.
        /// </summary>
        public void MergePrinter(int mergeFromDeviceId, int mergeToDeviceId, PAPrintMergeType mergeType)
        {
            using (var uow = this.unitOfWorkFactory.Create())
            {
                var repository = this.repositoryFactory.CreateRepository<IPrinterRepository>(uow);

                Printer deviceToMergeFrom = repository.GetById(mergeFromDeviceId);
                Printer deviceToMergeTo = repository.GetById(mergeToDeviceId);

                // Each of the three branches calls MergePrinters with the same merge type it
                // tested, so the outcome equals passing mergeType directly.
                if (mergeType == PAPrintMergeType.Physical)
                    deviceToMergeFrom = this.MergePrinters(deviceToMergeFrom, deviceToMergeTo, repository, PAPrintMergeType.Physical);
                else if (mergeType == PAPrintMergeType.Logical)
                    deviceToMergeFrom = this.MergePrinters(deviceToMergeFrom, deviceToMergeTo, repository, PAPrintMergeType.Logical);
                else
                    deviceToMergeFrom = this.MergePrinters(deviceToMergeFrom, deviceToMergeTo, repository, mergeType);

                repository.Update(deviceToMergeTo);
                repository.Update(deviceToMergeFrom);
                uow.SaveChanges();
            }
        }

        /// <summary>
        /// Looks up a stored device matching the printer's address, port and identifiers without
        /// modifying anything. The false and 0 arguments differ from the matching calls elsewhere,
        /// which pass true and the printer's own Id.
        /// </summary>
        public Printer FindExistingPrinter(Printer printer, bool deepLoad = false)
        {
            return this.FindMatchingPrinter(new PrinterInfo()
            {
                Address = printer.Address,
                Port = printer.Port,
                DeviceUid = printer.DeviceUid,
                SerialNumber = printer.SerialNumber,
                AssetNumber = printer.AssetNumber,
                LocalDeviceID = printer.LocalDeviceID,
                Name = printer.Name
            }, false, 0, deepLoad);
        }

        /// <summary>
        /// Creates the printer when no stored device matches, otherwise hands it to
        /// MergeExistingPrinter; in either case the caller's reference can be replaced through ref.
        /// </summary>
        public ValidateResult MatchCreatePrinter(ref Printer printerToMatch, bool deepLoad = false)
        {
            using (var uow = this.unitOfWorkFactory.Create())
            {
                var existingPrinterThatMatches = this.FindMatchingPrinter(new PrinterInfo()
                {
                    Address = printerToMatch.Address,
                    Port = printerToMatch.Port,
                    DeviceUid = printerToMatch.DeviceUid,
                    SerialNumber = printerToMatch.SerialNumber,
                    AssetNumber = printerToMatch.AssetNumber,
                    LocalDeviceID = printerToMatch.LocalDeviceID,
                    Name = printerToMatch.Name
                }, true, printerToMatch.Id, deepLoad);

                if (existingPrinterThatMatches == null)
                {
                    var result = this.Create(printerToMatch);
                    // Reloads by the Id the save assigned, so the caller's variable now points at
                    // a fresh copy read from the database instead of the object it passed in.
                    printerToMatch = GetPrinterById(printerToMatch.Id);
                    return result;
                }

                // The printer variable is passed on by ref, so MergeExistingPrinter can replace
                // what the caller holds.
                return this.MergeExistingPrinter(uow, existingPrinterThatMatches, ref printerToMatch);
            };
        }

        /// <summary>
        /// Matches or creates the physical printer, then links it to a logical printer through
        /// MergeLogicalPrinter. When the logical info carries secure-session data no match is
        /// attempted, so a new printer is created.
        /// </summary>
        public ValidateResult MatchCreatePrinter(ref Printer incomingPrinter, LogicalPrinterInfo incomingLogicalInfo, ref LogicalPrinter logicalPrinter, bool deepLoad = false)
        {
            using (var uow = this.unitOfWorkFactory.Create())
            {
                Printer existingPrinterThatMatches = null;
                if (!incomingLogicalInfo.HasSecureSessionData)
                {
                    // Unlike the other overload, Port is not part of the match criteria here.
                    existingPrinterThatMatches = this.FindMatchingPrinter(new PrinterInfo()
                    {
                        Address = incomingPrinter.Address,
                        DeviceUid = incomingPrinter.DeviceUid,
                        SerialNumber = incomingPrinter.SerialNumber,
                        AssetNumber = incomingPrinter.AssetNumber,
                        LocalDeviceID = incomingPrinter.LocalDeviceID,
                        Name = incomingPrinter.Name
                    }, true, incomingPrinter.Id, deepLoad);
                }

                if (existingPrinterThatMatches == null)
                {
                    existingPrinterThatMatches = incomingPrinter;
                    var result = this.Create(existingPrinterThatMatches);
                    // If the reload finds nothing, the Create result is returned and no logical
                    // printer is linked.
                    existingPrinterThatMatches = GetPrinterById(existingPrinterThatMatches.Id);
                    if (existingPrinterThatMatches == null)
                        return result;
                }
                else
                {
                    var result = this.MergeExistingPrinter(uow, existingPrinterThatMatches, ref incomingPrinter);
                }

                // The logical repository is bound to this method's unit of work.
                var logicalRepository = this.repositoryFactory.CreateRepository<ILogicalPrinterRepository>(uow);
                bool isExisting;
                this.MergeLogicalPrinter(existingPrinterThatMatches, ref logicalPrinter, incomingLogicalInfo, PAPrintMergeType.Logical, logicalRepository, out isExisting);

                // Success is reported once the logical merge has run.
                return new ValidateResult(true, ResultSeverityType.Info, GlobalResources.Alerts.PrinterMatchCreateSuccess);
            }
        }

        /// <summary>
        /// Returns the queue on the same device server as the physical printer, only when the
        /// logical printer has exactly one physical printer. With two or more it returns null
        /// without looking at the queues, and it also returns null when no queue matches.
        /// </summary>
        public Queue GetMatchingQueue(Printer physicalPrinter, LogicalPrinter logicalPrinter)
        {
            if (logicalPrinter.Printers.Count == 1)
                return logicalPrinter.Queues.FirstOrDefault(l => l.DeviceServerId == physicalPrinter.DeviceServerId);

            return null;
        }

        /// <summary>
        /// Finds a stored device matching this printer, merges this printer into it as a logical
        /// merge, then updates and saves in one unit of work.
        /// </summary>
        public void AutoMerge(Printer printerToMerge)
        {
            using (var uow = this.unitOfWorkFactory.Create())
            {
                var repository = this.repositoryFactory.CreateRepository<IPrinterRepository>(uow);
                var existingPrinter = this.FindMatchingPrinter(new PrinterInfo()
                {
                    Address = printerToMerge.Address,
                    Port = printerToMerge.Port,
                    DeviceUid = printerToMerge.DeviceUid,
                    SerialNumber = printerToMerge.SerialNumber,
                    AssetNumber = printerToMerge.AssetNumber,
                    LocalDeviceID = printerToMerge.LocalDeviceID,
                    Name = printerToMerge.Name
                }, false, 0);
                // With no match the Id falls back to 0, and the query below then asks for Id 0.
                var existingId = existingPrinter != null ? existingPrinter.Id : 0;
                var printerToMergeId = printerToMerge.Id;
                // Loads the matched printer with its LogicalPrinters. The self-exclusion runs in
                // memory after ToList, so a printer that matches itself is not merged with itself.
                var matchingPrinters = repository.Get(p => p.Id == existingId, null, "LogicalPrinters").ToList().Where(p => p.Id != printerToMergeId);

                foreach (Printer deviceToMergeTo in matchingPrinters)
                {
                    printerToMerge = this.MergePrinters(printerToMerge, deviceToMergeTo, repository, PAPrintMergeType.Logical);
                }
                // printerToMerge holds each MergePrinters return value, which is the same object
                // that was passed in.
                repository.Update(printerToMerge);
                uow.SaveChanges();
            }

        }

        /// <summary>
        /// Lists the logical printers attached to a physical device, keeping only those whose
        /// IsCopier flag agrees with whether the device's category is Copiers.
        /// </summary>
        public List<LogicalPrinter> ListLogicalPrinterByPhysicalDeviceId(int id)
        {
            // The physical printer is read in a separate unit of work before the logical-printer
            // query opens its own.
            var physicalPrinter = GetPrinterById(id);

            using (var uow = this.unitOfWorkFactory.Create())
            {
                var repository = this.repositoryFactory.CreateRepository<ILogicalPrinterRepository>(uow);
                var physicalPrinterId = physicalPrinter.Id;
                // The Id is copied to a local so the query expression captures a plain int.
                var listItems = repository.Get(p => p.Printers.Any(ph => ph.Id == physicalPrinterId)).ToList();

                var isCopier = physicalPrinter.DeviceCategoryTypeUid == (int)PAPrintDeviceCategoryType.Copiers;

                var logicalPrinters = listItems.Where(l => l.IsCopier == isCopier).ToList();

                return logicalPrinters;
            }

        }

        /// <summary>
        /// Adds the device to a group. Any exception from the repository is logged with both Ids
        /// and turned into a failed result, and Commit runs only when the call succeeded.
        /// </summary>
        public ValidateResult AddToGroup(int deviceId, int groupId)
        {
            using (var uow = this.unitOfWorkFactory.Create())
            {
                var repository = this.repositoryFactory.CreateRepository<IPrinterRepository>(uow);
                try
                {
                    repository.AddToGroup(deviceId, groupId);
                }
                catch (Exception ex)
                {
                    // Only the two Ids go into the log message; the exception itself is not
                    // logged.
                    logger.Error(String.Format("Failed to move device ({0}) to device group ({1})", deviceId, groupId));
                    return new ValidateResult(false, @GlobalResources.Validation.DBOperationFailed);
                }

                repository.Commit();

                return new ValidateResult(true, GlobalResources.Alerts.AddToGroupSuccess);
            }
        }
        /// <summary>
        /// Follows the same pattern as AddToGroup: a failure is logged and returned as
        /// DBOperationFailed without committing.
        /// </summary>
        public ValidateResult RemoveFromGroup(int deviceId, int groupId)
        {
            using (var uow = this.unitOfWorkFactory.Create())
            {
                var repository = this.repositoryFactory.CreateRepository<IPrinterRepository>(uow);
                try
                {
                    repository.RemoveFromGroup(deviceId, groupId);
                }
                catch (Exception ex)
                {
                    logger.Error(String.Format("Failed to remove device ({0}) from group ({1})", deviceId, groupId));
                    return new ValidateResult(false, @GlobalResources.Validation.DBOperationFailed);
                }

                repository.Commit();

                return new ValidateResult(true, GlobalResources.Alerts.RemoveFromGroupSuccess);
            }
        }

        /// <summary>
        /// This calls Update, so it persists changes to a logical printer; Delete uses it to save a
        /// changed status.
        /// </summary>
        public void CreateLogicalPrinter(LogicalPrinter printer)
        {
            using (var uow = this.unitOfWorkFactory.Create())
            {
                var repository = this.repositoryFactory.CreateRepository<ILogicalPrinterRepository>(uow);
                repository.Update(printer);
                uow.SaveChanges();
            }
        }

        /// <summary>
        /// Creates a default cost card for the existing printer when copying is requested and no
        /// source cost card is given. In secure sessions that means a
        /// SecureSessionCopyFromCostcardId of 0; otherwise a CopyPrinterCostcardID that is null or
        /// 0.
        /// </summary>
        private void CopyPrinterCostCard(Printer incomingPrinter, LogicalPrinterInfo incomingLogicalInfo, Printer existingPrinter, IPrinterRepository repository, bool isCopyingPrinterCostCard)
        {
            if (isCopyingPrinterCostCard)
            {
                if (
                    (incomingLogicalInfo.HasSecureSessionData && (incomingLogicalInfo.SecureSessionCopyFromCostcardId == 0)) ||
                    (!incomingLogicalInfo.HasSecureSessionData && (!incomingPrinter.CopyPrinterCostcardID.HasValue || incomingPrinter.CopyPrinterCostcardID == 0))
                    )
                {
                    // When the incoming printer has no local device id (null or 0), the existing
                    // printer keeps its own LocalDeviceID or, having none, takes its Id. For
                    // example, existing Id 57 with a null LocalDeviceID gets LocalDeviceID 57.
                    if (incomingPrinter.LocalDeviceID == null || incomingPrinter.LocalDeviceID == 0)
                    {
                        existingPrinter.LocalDeviceID = existingPrinter.LocalDeviceID != null ? (int)existingPrinter.LocalDeviceID : existingPrinter.Id;
                    }

                    this.CreateDefaultCostCard(existingPrinter);
                }
            }
        }

        private void ApplySecureSessionCosts(LogicalPrinterInfo incomingLogicalInfo, Printer incomingPrinter, IPrinterRepository repository)
        {
        }

        /// <summary>
        /// Copies logical settings from the incoming printer onto the existing one, but only
        /// outside secure sessions.
        /// </summary>
        private void ApplyLogicalSettings(Printer incomingPrinter, LogicalPrinterInfo incomingLogicalInfo, Printer existingPrinter, IPrinterRepository repository)
        {
            this.ApplySecureSessionCosts(incomingLogicalInfo, incomingPrinter, repository);

            if (!incomingLogicalInfo.HasSecureSessionData)
            {
                // Apply Zero Print Action
                if (string.IsNullOrEmpty(existingPrinter.DisplayZeroPrint))
                {
                    // DisplayZeroPrint is filled only when the existing value is null or empty and
                    // the incoming one is not, so an existing value is never overwritten.
                    if (!string.IsNullOrEmpty(incomingPrinter.DisplayZeroPrint))
                    {
                        existingPrinter.DisplayZeroPrint = incomingPrinter.DisplayZeroPrint;
                        repository.Update(existingPrinter);
                    }
                }
            }
        }

        /// <summary>
        /// Inserts the printer with the status taken from the first settings row's
        /// DeviceCreationAction, or 1 when there is no settings row; InsertPrinter writes the
        /// status only when it is not 1.
        /// </summary>
        private Printer CreateWithSettings(Printer printerToBeCreated, ISettingsRepository settingsRepository, IPrinterRepository printerRepository)
        {
            var creationAction = 1;
            var settings = settingsRepository.Get().FirstOrDefault();

            if (settings != null)
                creationAction = (int)settings.DeviceCreationAction;

            this.InsertPrinter(printerToBeCreated, printerRepository, creationAction);


            return printerToBeCreated;
        }

        /// <summary>
        /// Returns the incoming printer either unchanged or after a physical merge with a matching
        /// stored device; the match passes true and the incoming Id, like the other matching calls.
        /// </summary>
        private Printer MergeWithExistingPrinter(Printer incomingPrinter, IPrinterRepository incomingRepository)
        {
            // Find existing printer to see if we should merge
            var mergedPrinter = this.FindMatchingPrinter(new PrinterInfo()
            {
                DeviceUid = incomingPrinter.DeviceUid,
                SerialNumber = incomingPrinter.SerialNumber,
                AssetNumber = incomingPrinter.AssetNumber,
                LocalDeviceID = incomingPrinter.LocalDeviceID,
                Name = incomingPrinter.Name,
                Address = incomingPrinter.Address,
                Port = incomingPrinter.Port
            }, true, incomingPrinter.Id);

            // MergePrinters returns its first argument, so both branches return incomingPrinter
            // itself.
            return mergedPrinter != null ? this.MergePrinters(incomingPrinter, mergedPrinter, incomingRepository, PAPrintMergeType.Physical) : incomingPrinter;
        }

        /// <summary>
        /// Inserts a new printer and ties it to a logical printer. A new incoming logical printer
        /// is first swapped for a matching stored one; it is then either added to the printer's
        /// LogicalPrinters while still new, or left linked by Id. Logical settings are applied
        /// after the commit.
        /// </summary>
        private Printer CreateWithLogicalPrinter(Printer printerToBeCreated, ref LogicalPrinter lPrinter, IPrinterRepository printerRepository, ILogicalPrinterRepository logicalRepository)
        {
            var settingsRepository = this.repositoryFactory.CreateRepository<ISettingsRepository>(printerRepository.UnitOfWork);

            var defaultSettings = settingsRepository.Get().FirstOrDefault();

            // Uses the same default as CreateWithSettings: status 1 unless a settings row supplies
            // a DeviceCreationAction.
            var creationAction = 1;

            if (defaultSettings != null)
                creationAction = (int)defaultSettings.DeviceCreationAction;

            // May replace lPrinter with a stored logical printer found by share name and server
            // path, with the incoming values merged in.
            this.FindAndUpdateLogicalPrinter(ref lPrinter, PrinterService._printerService.BuildLogicalPrinterLookup(new LogicalPrinterInfo()
            {
                PrinterName = lPrinter.ShareName,
                PrinterServerPath = lPrinter.ServerPath
            }, false), logicalRepository);
            LogicalPrinter logical = lPrinter;

            // If logical printer doesn't exist, add it
            if (logical.Id == 0)
            {
                // A logical printer with Id 0 is still new, so it is added to the printer's
                // collection and inserted along with it.
                printerToBeCreated.LogicalPrinters.Add(logical);

                this.InsertPrinter(printerToBeCreated, printerRepository, creationAction);
            }
            else
            {
                this.InsertPrinter(printerToBeCreated, printerRepository, creationAction);

                // Collects the printers already linked to this logical printer, ignoring those
                // with status 4.
                var printers = printerRepository.Get(p => p.LogicalPrinterId.Value == logical.Id && p.Status != 4).ToList();

                // When exactly one other printer is linked, the logical printer loaded from the
                // new printer's first logical link is passed to UpdateLogicalPrinter.
                if (printers.Count(p => p.Id != printerToBeCreated.Id) == 1)
                {
                    logicalRepository.UpdateLogicalPrinter(PrinterService._printerService.GetLogicalPrinterById(printerToBeCreated.LogicalPrinters.FirstOrDefault().Id));
                }

                logical = logicalRepository.GetById(logical.Id);
            }

            // The printer and its logical link are committed before ApplyLogicalPrinter runs on
            // the first logical printer.
            printerRepository.Commit();
            this.ApplyLogicalPrinter(printerToBeCreated.LogicalPrinters.FirstOrDefault(), ref printerToBeCreated);

            return printerToBeCreated;
        }

        ///<summary>
        ///Finds the most similar logical printer, and updates it
        ///</summary>
        private Printer FindAndUpdateLogicalPrinter(ref LogicalPrinter incomingLogicalPrinter, LogicalPrinterInfo logicalPrinterLookupInfo, ILogicalPrinterRepository logicalRepository)
        {
            // FindLogicalPrinter has to return an object here; an Id of 0 on it means no stored
            // logical printer was found.
            var theLogicalPrinter = this.FindLogicalPrinter(logicalPrinterLookupInfo);

            // A logical printing entity already exists 
            if (theLogicalPrinter.Id != 0)
            {
                // Check incoming LogicalPrinter for ID
                if (incomingLogicalPrinter.Id == 0)
                {
                    // Merge new one in
                    theLogicalPrinter.Merge(incomingLogicalPrinter);
                    // Through ref, the caller now holds the stored entity with the incoming values
                    // merged in, while the method returns null.
                    incomingLogicalPrinter = theLogicalPrinter;

                    return null;
                }
            }
            else
            {
                // Logical printing entity doesn't exist 

                // Check incoming LogicalPrinter for ID
                if (incomingLogicalPrinter.Id != 0)
                {
                    // For an incoming logical printer that already has an Id but no stored match,
                    // the first physical printer of the lookup result is returned; in every other
                    // case the result is null and the reference is unchanged.
                    return theLogicalPrinter.Printers.FirstOrDefault();
                }
            }

            return null;
        }

        /// <summary>
        /// Decides whether a physical printer adopts the incoming logical printer. Outside secure
        /// sessions, and only for a Logical merge, names are compared case-insensitively; in secure
        /// sessions the logical printer is always attached. isExisting is true exactly when
        /// AttachLogicalPrinter was called.
        /// </summary>
        private void MergeLogicalPrinter(Printer newPrinter, ref LogicalPrinter logical, LogicalPrinterInfo logicalPrinter, PAPrintMergeType mergeType, ILogicalPrinterRepository logicalRepository, out bool isExisting)
        {
            isExisting = false;

            // Merge logical printer
            if (!logicalPrinter.HasSecureSessionData)
            {
                if (mergeType == PAPrintMergeType.Logical)
                {
                    // A match is any of: equal names, the logical name containing the printer's
                    // DeviceName, or the printer's Name containing the logical name. Logical
                    // "Lab-Color" and Name "lab-color 2" match by the third test. An empty
                    // DeviceName matches any logical name, because every string contains the empty
                    // string.
                    if ((logicalPrinter.PrinterName.ToLower() == newPrinter.Name.ToLower()) ||
                        (logicalPrinter.PrinterName.ToLower().Contains(newPrinter.DeviceName.ToLower())) ||
                        (newPrinter.Name.ToLower().Contains(logicalPrinter.PrinterName.ToLower())))
                    {
                        this.AttachLogicalPrinter(newPrinter, ref logical, incomingPrinter: newPrinter, mergeType: PAPrintMergeType.Logical, logicalRepository: logicalRepository);
                        isExisting = true;
                    }
                    else
                    {
                        // Without a name match, the logical reference becomes the printer's first
                        // logical printer with status below 2, or null when there is none.
                        logical = (from x in newPrinter.LogicalPrinters where (x.Status < 2) select x).FirstOrDefault();
                    }
                }
            }
            else
            {
                // If  current printing is not by drag and drop, logical printer remains unchanged

                this.AttachLogicalPrinter(newPrinter, ref logical, incomingPrinter: newPrinter, mergeType: PAPrintMergeType.Logical, logicalRepository: logicalRepository);
                isExisting = true;
            }

        }

        /// <summary>
        /// Merges the physical printer with the device found by the logical info's ID, then merges
        /// the first logical printer of the merged result into the ref logicalPrinter and saves.
        /// </summary>
        private Printer MergeWithLogicalPrinter(Printer physicalPrinterBeingMerged, ref LogicalPrinter logicalPrinter, LogicalPrinterInfo logicalPrinterInfo, IPrinterRepository printerRepository)
        {
            // MergePrinters returns physicalPrinterBeingMerged, so the logical printer taken here
            // comes from the physical printer's own LogicalPrinters after the merge.
            var masterPrinter = this.MergePrinters(physicalPrinterBeingMerged, PrinterService._printerService.FindPrinterByLogicalId(logicalPrinterInfo.ID, true), printerRepository, PAPrintMergeType.Logical).LogicalPrinters.FirstOrDefault();

            if (masterPrinter != null)
            {
                logicalPrinter.Merge(masterPrinter);

                printerRepository.Update(physicalPrinterBeingMerged);
                printerRepository.UnitOfWork.SaveChanges();
            }

            return physicalPrinterBeingMerged;
        }

        /// <summary>
        /// Combines two devices and returns the first argument. Settings move from otherPrinter
        /// onto physicalPrinterBeingMerged, while meters and low-status usage filters move the
        /// other way. If the merged printer has a logical printer, it either absorbs otherPrinter's
        /// first logical printer or, when otherPrinter has none, is added to otherPrinter and
        /// saved.
        /// </summary>
        private Printer MergePrinters(Printer physicalPrinterBeingMerged, Printer otherPrinter, IPrinterRepository printerRepository, PAPrintMergeType mergeType)
        {
            // Argument order matters: otherPrinter is the source here, the reverse of
            // MoveMetersAndFilters below.
            MoveDeviceSettings(otherPrinter, physicalPrinterBeingMerged);
            MoveMetersAndFilters(physicalPrinterBeingMerged, printerRepository, otherPrinter);

            var logicalPrinterBeingMerged = physicalPrinterBeingMerged.LogicalPrinters.FirstOrDefault();

            if (logicalPrinterBeingMerged != null)
            {
                if (otherPrinter.LogicalPrinters.Count > 0)
                {
                    var masterLogicalPrinter = otherPrinter.LogicalPrinters.FirstOrDefault();
                    // otherPrinter's first logical printer is merged into the one being merged,
                    // not the other way round.
                    logicalPrinterBeingMerged.Merge(masterLogicalPrinter);

                    if (mergeType == PAPrintMergeType.Logical)
                    {
                        // For logical merges, settings are applied to otherPrinter using the
                        // master logical printer's info.
                        ApplyLogicalSettings(physicalPrinterBeingMerged, masterLogicalPrinter.LogicalPrinterInfo, otherPrinter, printerRepository);
                    }
                }
                else
                {
                    if (mergeType == PAPrintMergeType.Logical)
                    {
                        ApplyLogicalSettings(physicalPrinterBeingMerged, logicalPrinterBeingMerged.LogicalPrinterInfo, otherPrinter, printerRepository);
                    }

                    // otherPrinter had no logical printer, so it takes over this one, and the
                    // change is saved at once through the repository's unit of work.
                    otherPrinter.LogicalPrinters.Add(logicalPrinterBeingMerged);
                    printerRepository.Update(physicalPrinterBeingMerged);
                    printerRepository.UnitOfWork.SaveChanges();
                }
            }

            return physicalPrinterBeingMerged;
        }

        /// <summary>
        /// Re-points every field, action type map and capability of source to target's Id, adds
        /// each to target's matching collection, and returns source.
        /// </summary>
        private Printer MoveDeviceSettings(Printer source, Printer target)
        {
            if (source.Fields.Count() > 0)
            {
                foreach (var actionElement in source.Fields)
                {
                    actionElement.PrinterId = target.Id;
                    target.Fields.Add(actionElement);
                }
            }

            if (source.ActionTypeMaps.Count() > 0)
            {
                foreach (var actionElement in source.ActionTypeMaps)
                {
                    actionElement.DeviceId = target.Id;

                    target.ActionTypeMaps.Add(actionElement);
                }
            }

            if (source.Capabilities.Count() > 0)
            {
                foreach (var copierCapabilities in source.Capabilities)
                {
                    copierCapabilities.PrinterId = target.Id;
                    target.Capabilities.Add(copierCapabilities);
                }
            }

            return source;
        }

        /// <summary>
        /// Re-points all meters of printer to otherPrinter, but moves only usage filters with
        /// status below 2; a filter with status 2 or higher stays with printer.
        /// </summary>
        private void MoveMetersAndFilters(Printer printer, IPrinterRepository printerRepository, Printer otherPrinter)
        {
            if (printer.Meters.Count() > 0)
            {
                printer.Meters.ForEach(ua => ua.DeviceId = otherPrinter.Id);
            }

            if (printer.DeviceUsageFilters.Count > 0)
            {
                foreach (var deviceUsageFilter in printer.DeviceUsageFilters.Where(p => p.Status < 2))
                {
                    deviceUsageFilter.DeviceId = otherPrinter.Id;

                    otherPrinter.DeviceUsageFilters.Add(deviceUsageFilter);
                }
            }
        }

        /// <summary>
        /// Inserts unless skipInsert is true, and sets Status only when the requested status is not
        /// 1, so a status of 1 leaves whatever the printer already carried. With skipInsert true
        /// nothing changes.
        /// </summary>
        private Printer InsertPrinter(Printer printer, IPrinterRepository repository, int status = 1, bool skipInsert = false)
        {
            if (skipInsert == false)
            {
                repository.Insert(printer);
                if (status != 1)
                {
                    printer.Status = (int)status;
                }
            }

            return printer;
        }

        /// <summary>
        /// Copies the regex mask of the first logical printer's filter labelled "LSP" onto the
        /// printer's own filter labelled "DSP" and saves right away. Without a logical printer, or
        /// when either filter is missing, the printer is returned untouched.
        /// </summary>
        private Printer SyncSpoolerFilter(Printer printer, IPrinterRepository printerRepository)
        {
            if (printer.LogicalPrinters.Any())
            {
                var logicalPrinter = printer.LogicalPrinters.First();

                var lSpoolerFilter = logicalPrinter.PrinterFilters.FirstOrDefault(p => p.Label == "LSP");
                var dSpoolerFilter = printer.PrinterFilters.FirstOrDefault(p => p.Label == "DSP");

                if (dSpoolerFilter == null || lSpoolerFilter == null)
                {
                    return printer;
                }

                dSpoolerFilter.RegexMask = lSpoolerFilter.RegexMask;
                printerRepository.Update(printer);
                printerRepository.UnitOfWork.SaveChanges();

                return printer;
            }

            return printer;
        }

        /// <summary>
        /// Resolves the logical printer for an incoming printer. When a stored printer with a
        /// logical link is found, its location may be copied and, unless the share name is
        /// "__TEMP__", the two are merged and recreated with the logical printer. Otherwise the
        /// logical printer is looked up and CreateWithLogicalPrinter runs.
        /// </summary>
        private Printer MatchLogicalPrinter(Printer printer, ref LogicalPrinter logicalPrinterInfo, IPrinterRepository printerRepository, ILogicalPrinterRepository logicalRepository)
        {
            var matchPrinter = FindPrinterWithLogicalPrinter(printer, printerRepository);

            // This printer has logical printer object
            if (matchPrinter != null)
            {
                // If local extracted shared info is empty, ignore update
                if (string.IsNullOrEmpty(logicalRepository.GetById(matchPrinter.LogicalPrinterId.Value).LogicalPrinterInfo.SharePath))
                {
                    return printer;
                }

                // The location is synced from the match only when the printer name is not
                // "microsoft print" (ignoring case) and the paths differ ignoring case; the change
                // is saved immediately.
                if (printer.PrinterName.ToLower() != "microsoft print" &&
                    printer.LocationPath.ToLower() != matchPrinter.LocationPath.ToLower())
                {
                    printer.LocationPath = matchPrinter.LocationPath;
                    printerRepository.Update(printer);
                    printerRepository.UnitOfWork.SaveChanges();
                }

                // Handle interactive choices during printing
                if (logicalPrinterInfo.ShareName != "__TEMP__")
                {
                    // Swaps in a stored logical printer when the incoming one is new, before the
                    // physical merge and the insert below.
                    this.FindAndUpdateLogicalPrinter(ref logicalPrinterInfo, this.BuildLogicalPrinterLookup(new LogicalPrinterInfo()
                    {
                        PrinterName = logicalPrinterInfo.ShareName,
                        PrinterServerPath = logicalPrinterInfo.ServerPath
                    }, false), logicalRepository);
                    this.MergePrinters(printer, matchPrinter, printerRepository, PAPrintMergeType.Physical);
                    PrinterService._printerService.CreateWithLogicalPrinter(printer, ref logicalPrinterInfo, printerRepository, logicalRepository);
                }
            }
            else if ((printer.Driver == GlobalResources.Drivers.WindowsPdf || printer.Driver == GlobalResources.Drivers.WindowsXps) && (printer.Address == "RPTPRN:" || printer.Address == "PORTPROMPT:"))
            {
                // Windows PDF or XPS drivers on "RPTPRN:" or "PORTPROMPT:" take the same
                // lookup-and-create path as the final branch.
                this.FindAndUpdateLogicalPrinter(ref logicalPrinterInfo, this.BuildLogicalPrinterLookup(new LogicalPrinterInfo()
                {
                    PrinterName = logicalPrinterInfo.ShareName,
                    PrinterServerPath = logicalPrinterInfo.ServerPath
                }, false), logicalRepository);

                PrinterService._printerService.CreateWithLogicalPrinter(printer, ref logicalPrinterInfo, printerRepository, logicalRepository);
            }
            else
            {
                this.FindAndUpdateLogicalPrinter(ref logicalPrinterInfo, this.BuildLogicalPrinterLookup(new LogicalPrinterInfo()
                {
                    PrinterName = logicalPrinterInfo.ShareName,
                    PrinterServerPath = logicalPrinterInfo.ServerPath
                }, false), logicalRepository);
                PrinterService._printerService.CreateWithLogicalPrinter(printer, ref logicalPrinterInfo, printerRepository, logicalRepository);
            }

            return printer;
        }

        /// <summary>
        /// Private counterpart of MatchCreatePrinter that merges within the caller's unit of work.
        /// The ref passed to MergeExistingPrinter only changes the local parameter, not the
        /// caller's variable.
        /// </summary>
        private ValidateResult MatchOrCreatePrinter(Printer printer, IUnitOfWork uow)
        {
            var existingPrinterThatMatches = this.FindMatchingPrinter(new PrinterInfo()
            {
                Address = printer.Address,
                Port = printer.Port,
                DeviceUid = printer.DeviceUid,
                SerialNumber = printer.SerialNumber,
                AssetNumber = printer.AssetNumber,
                LocalDeviceID = printer.LocalDeviceID,
                Name = printer.Name
            }, true, printer.Id);

            if (existingPrinterThatMatches == null)
            {
                return this.Create(printer);
            }
            else
            {
                return this.MergeExistingPrinter(uow, existingPrinterThatMatches, ref printer);
            }
        }

        /// <summary>
        /// Delegates to Serialize with null as the second argument.
        /// </summary>
        private string ToJson(object value)
        {
            return Serialize(value, null);
        }

        /// <summary>
        /// Collects the local device ids of printers and copiers whose DeviceUid equals
        /// deviceFilter exactly. Rows without a LocalDeviceID are excluded in the query, and
        /// duplicates across the two sets are kept.
        /// </summary>
        public DMLocalDeviceIdList LocalPrinterIdList(string deviceFilter)
        {
            var list = new DMLocalDeviceIdList();

            using (var uow = this.unitOfWorkFactory.Create())
            {
                // Repositories here come from uow.Resolve rather than the repository factory used
                // elsewhere.
                var printerRepository = uow.Resolve<IPrinterRepository>();
                var copierRepository = uow.Resolve<ICopierRepository>();
                // Both queries stay deferred until Concat and ToList run, which happens while the
                // unit of work is still open.
                var printers = printerRepository.Get(p => p.DeviceUid == deviceFilter && p.LocalDeviceID != null).Select(p => p.LocalDeviceID.Value);
                var copiers = copierRepository.Get(p => p.DeviceUid == deviceFilter && p.LocalDeviceID != null).Select(p => p.LocalDeviceID.Value);
                list.IDList.IDs = printers.Concat(copiers).ToList();
            }

            return list;
        }

        /// <summary>
        /// Builds local device info for the given Ids from both printers and copiers, printers
        /// first; an empty array yields an empty list.
        /// </summary>
        public DMLocalDeviceInfoList GetLocalDeviceInfoList(int[] ids)
        {
            var list = new DMLocalDeviceInfoList();

            using (var uow = this.unitOfWorkFactory.Create())
            {
                var printerRepository = uow.Resolve<IPrinterRepository>();
                var copierRepository = uow.Resolve<ICopierRepository>();

                // ids.Contains becomes part of the database query, and both results are
                // materialized before the unit of work is disposed.
                var printers = ToLocalDeviceInfoList(printerRepository.Get(p => ids.Contains(p.Id)).ToList());
                var copiers = ToLocalDeviceInfoList(copierRepository.Get(p => ids.Contains(p.Id)).ToList());

                list.localDeviceInfo = printers.Concat(copiers).ToList();
            }

            return list;
        }

        /// <summary>
        /// Converts each printer into a DMLocalDeviceInfo holding its DeviceUid and LocalDeviceID,
        /// keeping the input order.
        /// </summary>
        private List<DMLocalDeviceInfo> ToLocalDeviceInfoList(List<Printer> printers)
        {
            List<DMLocalDeviceInfo> devices = new List<DMLocalDeviceInfo>();

            foreach (Printer p in printers)
            {
                DMLocalDeviceInfo device = new DMLocalDeviceInfo();

                device.DeviceUid = p.DeviceUid;
                // Devices without a local id are skipped.
                if (p.LocalDeviceID == null)
                    continue;
                // The null check above ensures the nullable has a value when it is cast.
                device.LocalDeviceID = (int)p.LocalDeviceID;

                devices.Add(device);
            }

            return devices;
        }
    }
}
