/*
 * Provides the printer data operations: reading, searching, creating, updating and deleting
 * printers, and reconciling printers reported by discovery with the records already stored. Each
 * public method opens its own unit of work from the factory, builds the repositories it needs over
 * it, and calls Save before disposal when it writes. MatchCreatePrinter picks one of three private
 * matching routines by the printer's pull pass, then adds a new printer or logical printer and
 * validates the result. MergePrinter and AutoMerge fold one printer record into another and move
 * its logical printers across. Update and Delete load the printer in one unit of work and write it
 * in another.
 */
namespace BrareTra.RALNOTEC.DataLayer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common.DataLayer;
    using Models;

    /// <summary>
    /// Keeps no per-call state: the only instance fields are the two factories, so every operation
    /// builds everything it uses from them.
    /// </summary>
    public class PrinterService : IPrinterService
    {
        /// <summary>
        /// Set only by the constructors and never reassigned, so all units of work and repositories
        /// of an instance come from the same pair of factories.
        /// </summary>
        private IUnitOfWorkFactory _unitOfWorkFactory;
        private IRepositoryFactory _repositoryFactory;

        /// <summary>
        /// Static, so all instances share one logger; each constructor assigns it again with the
        /// same class logger.
        /// </summary>
        private static NLog.ILogger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Creates the concrete UnitOfWorkFactory and RepositoryFactory itself; the other
        /// constructor lets callers supply different implementations.
        /// </summary>
        public PrinterService()
        {
            _unitOfWorkFactory = new UnitOfWorkFactory();
            _repositoryFactory = new RepositoryFactory();

            // Setup NLogger
            logger = NLog.LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Stores the factories as given without a null check, so a null factory only fails at the
        /// first method that calls it.
        /// </summary>
        public PrinterService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _repositoryFactory = repositoryFactory;

            // Setup NLogger
            logger = NLog.LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// The unit of work is disposed when the method returns, so the printer returned outlives
        /// it; Delete treats a null result as a printer that does not exist.
        /// </summary>
        public Printer GetPrinterById(int id)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var printerRepository = _repositoryFactory.CreatePrinterRepository(unitOfWork);
                return printerRepository.GetPrinterById(id);
            }
        }

        /// <summary>
        /// Same short-lived read pattern as GetPrinterById, through the logical printer repository.
        /// </summary>
        public LogicalPrinter GetLogicalPrinterById(int id)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var logicalRepository = _repositoryFactory.CreateLogicalPrinterRepository(unitOfWork);
                return logicalRepository.GetLogicalPrinterById(id);
            }
        }

        /// <summary>
        /// Returns the repository's list-item form of one printer, not the full entity.
        /// </summary>
        public PrinterListItem GetPrinterAsListItem(int id)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var printerRepository = _repositoryFactory.CreatePrinterRepository(unitOfWork);
                return printerRepository.GetPrinterAsListItem(id);
            }
        }

        /// <summary>
        /// The repository sets totalCount inside the using block, before the unit of work is
        /// disposed.
        /// </summary>
        public List<PrinterListItem> Search(PrinterSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var printerRepository = _repositoryFactory.CreatePrinterRepository(unitOfWork);
                return printerRepository.Search(criteria, pageInfo, out totalCount);
            }
        }

        /// <summary>
        /// Builds a fixed criteria object whose only variable part is the driver type filter, then
        /// delegates to the repository's FilterNonQueue. A null or empty filterText leaves
        /// DriverTypes null; otherwise it becomes a one-item list, so "X" gives DriverTypes ["X"].
        /// Results always sort ascending by device name, with ViewPermissions off.
        /// </summary>
        public List<PrinterListItem> FilterNonQueue(string filterText, PagingInfo pageInfo, out int totalCount)
        {
            var criteria = new PrinterSearchCriteria
            {
                DriverTypes = string.IsNullOrEmpty(filterText) ? null : new List<string> { filterText },
                GroupName = null,
                IpAddress = null,
                MacOrCanonicalAddress = null,
                MAC = null,
                PhysicalPrinterName = null,
                PortName = null,
                PrinterType = null,
                ShareName = null,
                SortField = "Device.[Name]",
                SortOrder = "asc",
                ViewPermissions = false
            };

            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var repository = _repositoryFactory.CreatePrinterRepository(unitOfWork);
                return repository.FilterNonQueue(criteria, pageInfo, out totalCount);
            }
        }

        /// <summary>
        /// Merges one page of printers with the copiers tied to them and sorts the combined list by
        /// name. Paging and totalCount come only from the printer search, so a page of 10 printers
        /// with 2 linked copiers returns 12 items while totalCount still counts printers alone.
        /// </summary>
        public List<DeviceListItem> SearchDevices(PrinterSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var printerRepository = _repositoryFactory.CreatePrinterRepository(unitOfWork);
                var printerList = printerRepository.Search(criteria, pageInfo, out totalCount);
                // Turns each printer list item into a DeviceListItem through an explicit
                // conversion, so printers and copiers can share one list.
                var deviceList = printerList.Select(p => (DeviceListItem)p).ToList();

                var copierRepository = _repositoryFactory.CreateCopierRepository(unitOfWork);
                // Picks copiers whose CopierDeviceId equals the Id of a printer already in the
                // page; the predicate is evaluated while deviceList still holds only printers.
                var copiers = copierRepository.GetCopierListItems(c => deviceList.Any(p => p.Id == c.CopierDeviceId));
                var copierDevices = copiers.Select(c => (DeviceListItem)c).ToList();
                deviceList.AddRange(copierDevices);

                // The final sort is by Name across printers and copiers together, so copiers end
                // up interleaved with printers rather than appended.
                return deviceList.OrderBy(d => d.Name).ToList();
            }
        }

        /// <summary>
        /// With validate true, a new PrinterValidator replaces any validator already on the
        /// printer, and a failed check returns false with the validator's text before any
        /// repository call. With validate false the printer is added with no checks at all. Success
        /// always returns true with an empty message.
        /// </summary>
        public ValidateResult Create(Printer printer, bool validate = true)
        {
            if (validate)
            {
                printer.Validator = new PrinterValidator();
                printer.Validator.ValidateCreate(printer);
                if (!printer.Validator.IsValid)
                {
                    return new ValidateResult(false, printer.Validator.ToString());
                }
            }

            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var printerRepository = _repositoryFactory.CreatePrinterRepository(unitOfWork);
                printerRepository.AddPrinter(printer);

                unitOfWork.Save();
            }

            return new ValidateResult(true, string.Empty);
        }

        /// <summary>
        /// Always validates with ValidateUpdate first and returns the validator's text without
        /// writing on failure. On success it loads the stored printer, copies the incoming values
        /// onto it with MapToPrinterUpdateEntity, and writes that stored object, not the incoming
        /// one.
        /// </summary>
        public ValidateResult Update(Printer printer)
        {
            printer.Validator = new PrinterValidator();
            printer.Validator.ValidateUpdate(printer);
            if (!printer.Validator.IsValid)
            {
                return new ValidateResult(false, printer.Validator.ToString());
            }

            // Read through GetPrinterById, whose unit of work is already disposed when
            // UpdatePrinter in the second unit of work receives this object.
            Printer toUpdate = GetPrinterById(printer.Id);

            printer.MapToPrinterUpdateEntity(toUpdate);

            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var printerRepository = _repositoryFactory.CreatePrinterRepository(unitOfWork);

                printerRepository.UpdatePrinter(toUpdate);

                unitOfWork.Save();
            }

            return new ValidateResult(true, string.Empty);
        }

        /// <summary>
        /// The repository decides which time is recorded; this method only wraps the call in a unit
        /// of work and saves it.
        /// </summary>
        public void SetLastJobTime(int printerId)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var printerRepository = _repositoryFactory.CreatePrinterRepository(unitOfWork);
                printerRepository.SetLastJobTime(printerId);

                unitOfWork.Save();
            }
        }

        /// <summary>
        /// Returns a failure result without opening a write unit of work when the id is unknown.
        /// Otherwise the device monitor printer and then the printer are removed, and both removals
        /// go to a single Save.
        /// </summary>
        public ValidateResult Delete(int id)
        {
            var printer = GetPrinterById(id);

            if (printer == null)
            {
                return new ValidateResult(false, "Print device not found!");
            }

            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var deviceMonitorRepository = _repositoryFactory.CreateDeviceMonitorRepository(unitOfWork);
                // Passes the printer's DeviceMonitorPrinter as loaded in the earlier unit of work;
                // this repository gets it only through this argument.
                deviceMonitorRepository.DeleteMonitorPrinter(printer.DeviceMonitorPrinter);

                var printerRepository = _repositoryFactory.CreatePrinterRepository(unitOfWork);
                printerRepository.DeletePrinter(printer);

                unitOfWork.Save();
            }

            return new ValidateResult(true, string.Empty);
        }

        /// <summary>
        /// The id is a physical device id: every logical printer attached to that device is
        /// deleted. The result is success even when the device has no logical printers.
        /// </summary>
        public ValidateResult DeleteLogical(int id)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var logicalRepository = _repositoryFactory.CreateLogicalPrinterRepository(unitOfWork);

                foreach (var logical in logicalRepository.GetLogicalPrintersByDeviceId(id))
                {
                    logicalRepository.Delete(logical);
                }                

                unitOfWork.Save();
            }

            return new ValidateResult(true, string.Empty);
        }

        /// <summary>
        /// When mankind meets classical polymorphism. The merge printer method changes the driver type the proper printer
        /// type. The SerializerHelper method is used to deserialize the XmlDocument output that is generated by all 
        /// Detective modules. This method uses reflection to dynamically choose the proper type that will be deserialized.
        /// Few problems may occur such as validation of the object may break if the actual printer type does not match the
        /// one that the agent is trying to merge to, the validation tries to test against properties that are not there
        /// (i.e. trying to merge SNMP to Generic). Another problem is that SerializerHelper.Deserialize will fail if we don't
        /// know the proper type at compile time.
        /// </summary>
        /// <param name="mergeFromDeviceId"></param>
        /// <param name="mergeToDeviceId"></param>
        public void MergePrinter(int mergeFromDeviceId, int mergeToDeviceId, PAPrintMergeType mergeType)
        {
            // Both printers and the logical printers of the source device are loaded in this one
            // unit of work, so every change below is written by the single Save at the end.
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var printerRepository = _repositoryFactory.CreatePrinterRepository(unitOfWork);
                var toMerge = printerRepository.GetPrinterById(mergeToDeviceId);
                var fromMerge = printerRepository.GetPrinterById(mergeFromDeviceId);
                var logicalRepository = _repositoryFactory.CreateLogicalPrinterRepository(unitOfWork);
                var logicalPrinters = logicalRepository.GetLogicalPrintersByDeviceId(mergeFromDeviceId);

                // Refreshes the target's driver type from its own module XML, choosing the info
                // object by connect type. Any connect type other than the four listed throws
                // ArgumentOutOfRangeException before anything is changed or saved.
                switch (toMerge.PAPrintConnectType)
                {
                    case PAPrintConnectType.SMBIPP:
                        var smbInfo = (PAPrintSMBIPPInfo)SerializerHelper.Deserialize(toMerge.PrintSMBIPPInfo.ModuleInfoXml, typeof(PAPrintSMBIPPInfo), toMerge.PAPrintConnectType);
                        toMerge.PrintSMBIPPInfo.DriverType = smbInfo.DriverDetectInfo;
                        break;
                    case PAPrintConnectType.SMBLanPrint:
                        var smbLanPrintInfo = (PAPrintSMBLanPrintInfo)SerializerHelper.Deserialize(toMerge.PrintSmbLanPrintInfo.ModuleInfoXml, typeof(PAPrintSMBLanPrintInfo), toMerge.PAPrintConnectType);
                        toMerge.PrintSmbLanPrintInfo.DriverType = smbLanPrintInfo.DriverType;
                        break;
                    case PAPrintConnectType.WSDAPI:
                        var wsdInfo = (PAPrintWSDInfo)SerializerHelper.Deserialize(toMerge.PrintWSDInfo.ModuleInfoXml, typeof(PAPrintWSDInfo), toMerge.PAPrintConnectType);
                        toMerge.PrintWSDInfo.DriverType = wsdInfo.DriverType;
                        break;
                    case PAPrintConnectType.SNMP:
                        var snmpInfo = (PAPrintSNMPInfo)SerializerHelper.Deserialize(toMerge.PrintSnmpInfo.ModuleInfoXml, typeof(PAPrintSNMPInfo), toMerge.PAPrintConnectType);
                        toMerge.PrintSnmpInfo.DriverType = snmpInfo.DriverType;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // For MergeSNMP the source's SNMP driver name is kept aside, the target takes over
                // its empty properties, and the kept name is written back, so the source's driver
                // name wins even when the target already had one. MergeWSD reads the same SNMP
                // driver name from the source but writes it into the target's WSD info.
                switch (mergeType)
                {
                    case PAPrintMergeType.MergeSNMP:
                        var driverName = fromMerge.PrintSnmpInfo.DriverName;
                        toMerge.CopyEmptyProperties(fromMerge);
                        toMerge.PrintSnmpInfo.DriverName = driverName;
                        break;
                    case PAPrintMergeType.MergeWSD:
                        driverName = fromMerge.PrintSnmpInfo.DriverName;
                        toMerge.CopyEmptyProperties(fromMerge);
                        toMerge.PrintWSDInfo.DriverName = driverName;
                        break;
                    // Logged merges fill only the target's empty properties, then also take over
                    // the source's device monitor printer.
                    case PAPrintMergeType.Logged:
                        toMerge.CopyEmptyProperties(fromMerge);
                        // only copy devmon printer and don't associate with queues in MergePrinter
                        toMerge.DeviceMonitorPrinter = fromMerge.DeviceMonitorPrinter;
                        break;
                    // The two query merge types call ReplaceProperties with true; every other
                    // merge type calls it without that argument.
                    case PAPrintMergeType.QQueryProps:
                    case PAPrintMergeType.QProbe:
                        toMerge.ReplaceProperties(fromMerge, true);
                        break;
                    default:
                        toMerge.ReplaceProperties(fromMerge);
                        break;
                }

                // Every logical printer of the source device is moved onto the target; the source
                // printer record itself is not deleted here, unlike in AutoMerge.
                foreach (var logicalPrinter in logicalPrinters)
                {
                    logicalRepository.ChangePhysicalPrinter(logicalPrinter, toMerge);
                }

                var deviceMonitorRepository = _repositoryFactory.CreateDeviceMonitorRepository(unitOfWork);
                // Monitor printers are refreshed after the logical printers have moved and before
                // the single Save.
                deviceMonitorRepository.RefreshMonitorPrinters();

                unitOfWork.Save();
            }
        }

        /// <summary>
        /// The first lookup always runs, even for a pass that later throws. Pass1 returns its
        /// result as is; Pass2 falls back to FindForPass2 only when the first lookup found nothing;
        /// any other pass, Pass3 included, throws ArgumentOutOfRangeException.
        /// </summary>
        public Printer FindExistingPrinter(Printer printer, bool deepLoad = false)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var printerRepository = _repositoryFactory.CreatePrinterRepository(unitOfWork);

                var result = printerRepository.Find(printer, deepLoad);

                switch (printer.PAPrintPullPass)
                {
                    case PAPrintPullPass.Pass1:
                        return result;
                    case PAPrintPullPass.Pass2:
                        if (result == null)
                        {
                            // Did not find by MAC or IP address, try pass 2
                            result = printerRepository.FindForPass2(printer, deepLoad);
                        }
                        return result;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Convenience overload: passes null logical info and a null logical printer, so the
        /// logical-printer branches of the full overload are skipped.
        /// </summary>
        public ValidateResult MatchCreatePrinter(ref Printer printerToMatch, bool deepLoad = false)
        {
            LogicalPrinter l = null;
            LogicalPrinterInfo info = null;
            return MatchCreatePrinter(ref printerToMatch, info, ref l, deepLoad);
        }

        /// <summary>
        /// Matches an incoming printer in three steps: the pass routine adjusts it, a printer with
        /// Id 0 is added as new, or else a new logical printer is attached to it, and then
        /// validation runs. A failed validation returns before this method calls unitOfWork.Save.
        /// The printer is passed by reference so the Pass3 routine can work on the caller's
        /// variable.
        /// </summary>
        public ValidateResult MatchCreatePrinter(ref Printer incomingPrinter, LogicalPrinterInfo incomingLogicalInfo, ref LogicalPrinter logicalPrinter, bool deepLoad = false)
        {
            ValidateResult result;

            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var settingsRepository = _repositoryFactory.CreateSettingsRepository(unitOfWork);
                var printerRepository = _repositoryFactory.CreatePrinterRepository(unitOfWork);

                switch (incomingPrinter.PAPrintPullPass)
                {
                    case PAPrintPullPass.Pass1:
                        MatchCreatePass1(incomingPrinter, incomingLogicalInfo, logicalPrinter, printerRepository, deepLoad);
                        break;
                    case PAPrintPullPass.Pass2:
                        MatchCreatePass2(incomingLogicalInfo, incomingPrinter, printerRepository);
                        break;
                    case PAPrintPullPass.Pass3:
                        MatchCreatePass3(ref incomingPrinter, incomingLogicalInfo, printerRepository, deepLoad);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // Id 0 means no routine matched an existing record, so the printer is added. Only
                // new printers take their Enabled flag from the live-count setting.
                if (incomingPrinter.Id == 0)
                {
                    incomingPrinter.Enabled = settingsRepository.GetLiveCountEnabled();

                    printerRepository.AddPrinter(incomingPrinter);
                }
                else if (logicalPrinter?.Id == 0)
                {
                    // Reached only for an existing printer with a non-null logical printer whose
                    // Id is 0; a null logicalPrinter makes the comparison false and skips this
                    // branch.
                    var logicalRepository = _repositoryFactory.CreateLogicalPrinterRepository(unitOfWork);

                    logicalPrinter.PhysicalPrinter = incomingPrinter;

                    if (incomingLogicalInfo == null)
                    {
                        // When no logical info was supplied, one is built named after the physical
                        // printer; the parameter is not ref, so the caller never sees this object.
                        incomingLogicalInfo = new LogicalPrinterInfo { Name = incomingPrinter.Name };
                    }
                    incomingLogicalInfo.LogicalPrinter = logicalPrinter;

                    // The new logical printer's queue is resolved from the logical printer itself,
                    // after it has been linked to the physical printer above.
                    incomingLogicalInfo.Queue = printerRepository.GetMockedUpMatchingQueueByLogicalPrinter(logicalPrinter);

                    logicalRepository.Save(logicalPrinter);
                }

                // Validation can itself save when it has to create a device monitor printer, so
                // that record may already be stored before the final Save below.
                result = ValidateMatchedPrinter(incomingPrinter, unitOfWork);
                if (!result.Success)
                {
                    return result;
                }

                unitOfWork.Save();
            }
            return new ValidateResult(true, string.Empty);
        }

        /// <summary>
        /// Tries the queue derived from the logical printer first. Only when that yields null and a
        /// physical printer is given does it fall back to a queue derived from the physical
        /// printer; otherwise null is returned.
        /// </summary>
        public Queue GetMatchingQueue(Printer physicalPrinter, LogicalPrinter logicalPrinter)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var printerRepository = _repositoryFactory.CreatePrinterRepository(unitOfWork);
                var result = printerRepository.GetMockedUpMatchingQueueByLogicalPrinter(logicalPrinter);

                if (result == null && physicalPrinter != null)
                {
                    result = printerRepository.GetMockedUpQueue(physicalPrinter);
                }

                return result;
            }
        }

        /// <summary>
        /// Pass 2 looks up a queried printer from the logical info; with null info there is no
        /// lookup and the routine only calls ReplaceProperties with null. A found printer gets its
        /// SNMP driver type refreshed from its XML, and its merge type set by queue kind for
        /// QUERY_PROPS devices. Its properties and SNMP info are then copied onto the incoming
        /// printer.
        /// </summary>
        private void MatchCreatePass2(LogicalPrinterInfo incomingLogicalInfo, Printer incomingPrinter, IPrinterRepository printerRepository)
        {
            Printer queryPrinter = null;
            if (incomingLogicalInfo != null)
            {
                queryPrinter = printerRepository.FindForPass2(incomingLogicalInfo);
            }
            if (queryPrinter != null)
            {
                var snmpInfo = (PAPrintSNMPInfo)SerializerHelper.Deserialize(queryPrinter.PrintSnmpInfo.ModuleInfoXml, typeof(PAPrintSNMPInfo), queryPrinter.PAPrintConnectType);
                queryPrinter.PrintSnmpInfo.DriverType = snmpInfo.DriverType;
                // Needs incomingLogicalInfo.Queue to be set: TCP and SMB queues map to
                // QueryPropsLp and IPP to QueryPropsIpp, and any other connect type throws.
                if (incomingLogicalInfo.NativeConnectType == PAPrintConnectType.QUERY_PROPS)
                {
                    // This is an old-fashioned QUERY_PROPS device
                    switch (incomingLogicalInfo.Queue.ConnectType)
                    {
                        case QueueConnectType.TCP:
                        case QueueConnectType.SMB:
                            // Setup LanPrint merge type on the queried printer, otherwise it will fail
                            queryPrinter.PrintSnmpInfo.MergeTo = PAPrintMergeType.QueryPropsLp;
                            break;
                        case QueueConnectType.IPP:
                            // IPP merge type should match the queue type
                            queryPrinter.PrintSnmpInfo.MergeTo = PAPrintMergeType.QueryPropsIpp;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
            // Runs whether or not a queried printer was found, so the incoming printer's
            // properties are replaced either way.
            incomingPrinter.ReplaceProperties(queryPrinter);
            if (queryPrinter != null)
            {
                // The queried printer takes the incoming printer's original queue as its parsed
                // queue before the SNMP info is rebuilt from XML.
                queryPrinter.ParsedQueue = incomingPrinter.OriginalQueue;

                // The four calls run in this order: the queried printer's SNMP info by its driver
                // type, then as general SNMP info, then the incoming printer's SNMP info, then an
                // empty queues info on the incoming printer.
                SerializerHelper.Deserialize(queryPrinter, queryPrinter.PrintSnmpInfo.ModuleInfoXml, queryPrinter.PrintSnmpInfo.DriverType, "PrintSnmpInfo");
                SerializerHelper.Deserialize(queryPrinter, queryPrinter.PrintSnmpInfo.ModuleInfoXml, typeof(PAPrintSNMPInfo));
                SerializerHelper.Deserialize(incomingPrinter, incomingPrinter.PrintSnmpInfo.ModuleInfoXml, typeof(PAPrintSNMPInfo));
                SerializerHelper.Deserialize(incomingPrinter, new PAPrintQueuesInfo(), typeof(PAPrintQueuesInfo));

                // Runs last, after both printers have been rebuilt from XML, so the incoming
                // printer receives the freshly deserialized SNMP info.
                queryPrinter.CopyToPrintSnmpInfo(incomingPrinter);
            }
        }

        /// <summary>
        /// Pass 3 uses the MAC address only when it can tie the printer to an existing record. With
        /// no match the MAC is cleared; with a match the incoming printer takes that record's Id,
        /// so MatchCreatePrinter updates it instead of adding. Logical info, when present, then
        /// resets the incoming printer to generic SNMP and copies it onto the logical info's
        /// physical printer.
        /// </summary>
        private void MatchCreatePass3(ref Printer incomingPrinter, LogicalPrinterInfo incomingLogicalInfo, IPrinterRepository printerRepository, bool deepLoad)
        {
            // If a user-added printer has the same mac address as an existing queue,
            // that creates a problem and a new DB row is created each scan with the 
            // same mac address
            // Note: Had to revert this to having a mac address because if it's not there
            // either, another printer gets added each time even with the same IP
            if (!string.IsNullOrEmpty(incomingPrinter.MacAddress))
            {
                // If Pass2 matched against QUERY_MODEL && connecttype != QUERY_PROPS && a mac address
                // Make sure the logics are not violated
                var testPrinter =
                    printerRepository.FindMatch(incomingPrinter.MacAddress, deepLoad);
                // Clearing the MAC to an empty string, not null, still lets
                // ValidateMatchedPrinter's null check pass.
                if (testPrinter == null)
                {
                    incomingPrinter.MacAddress = string.Empty;
                }
                else
                {
                    incomingPrinter.Id = testPrinter.Id;
                    // When names collide the incoming printer is renamed to its IP address:
                    // incoming "P1" matching stored "P1" ends up named after its IP.
                    if (incomingPrinter.Name == testPrinter.Name)
                    {
                        incomingPrinter.Name = incomingPrinter.IpAddress;
                    }
                }
            }

            // If the incoming printer is a logical printer
            if (incomingLogicalInfo != null)
            {
                // Don't replace data on a logical printer, but merge...
                ReplaceLogicalPrinter(incomingPrinter, incomingLogicalInfo);
            }
        }

        /// <summary>
        /// Pass 1 clears the MAC of SNMP printers whose refreshed driver type is Generic, so they
        /// are not kept under that MAC. Without logical info it stops there, and the short
        /// MatchCreatePrinter overload always stops there. With logical info it takes the native
        /// connect type, sets the query driver type and resolves the queue if missing.
        /// </summary>
        private void MatchCreatePass1(Printer incomingPrinter, LogicalPrinterInfo incomingLogicalInfo, LogicalPrinter logicalPrinter, IPrinterRepository printerRepository, bool deepLoad)
        {
            if (!string.IsNullOrEmpty(incomingPrinter.MacAddress))
            {
                // If Pass1 matched against DISCOVERY or MODEL and has a mac. Make sure the logics are not violated.
                if (incomingPrinter.PAPrintConnectType == PAPrintConnectType.SNMP)
                {
                    var snmpInfo = (PAPrintSNMPInfo)SerializerHelper.Deserialize(incomingPrinter.PrintSnmpInfo.ModuleInfoXml, typeof(PAPrintSNMPInfo), incomingPrinter.PAPrintConnectType);
                    incomingPrinter.PrintSnmpInfo.DriverType = snmpInfo.DriverType;
                    if (incomingPrinter.PrintSnmpInfo.DriverType == PADriverType.Generic)
                    {
                        incomingPrinter.MacAddress = string.Empty;
                    }
                }
            }

            if (incomingLogicalInfo == null)
            {
                return;
            }

            // This is an old-fashioned QUERY_PROPS device
            incomingPrinter.PAPrintConnectType = incomingLogicalInfo.NativeConnectType;
            // QUERY_MODEL gives the QueryModel driver type; every other native connect type,
            // including SNMP, gives QueryProps.
            incomingPrinter.PrintSnmpInfo.DriverType =
                incomingPrinter.PAPrintConnectType == PAPrintConnectType.QUERY_MODEL ?
                    PADriverType.QueryModel :
                    PADriverType.QueryProps;

            // logicalPrinter may be null here, because the pass routine gets it by value as the
            // caller passed it.
            if (incomingLogicalInfo.Queue == null)
            {
                // Since most queries will run against the logical printers, we will resolve
                // the mock queue here to keep things faster
                incomingLogicalInfo.Queue = printerRepository.GetMockedUpMatchingQueueByLogicalPrinter(logicalPrinter);
            }
        }

        /// <summary>
        /// Folds two printer records into one and deletes the source record, all in one unit of
        /// work. For a LOGGED printer the existing record found for it is the target and the
        /// incoming printer the source; otherwise the incoming printer is the target and a
        /// queue-matched record the source. The target takes over the source's properties, monitor
        /// printer updates and logical printers, then the source is deleted.
        /// </summary>
        public void AutoMerge(Printer printerToMerge)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var settingsRepository = _repositoryFactory.CreateSettingsRepository(unitOfWork);

                // if individual options, mergeLogged, mergeProbed, etc are not enabled or
                // AutoMerge mode is not Conservative, then exit this method w/o doing anything
                if (!printerToMerge.IsMerging(settingsRepository))
                {
                    return;
                }

                var printerRepository = _repositoryFactory.CreatePrinterRepository(unitOfWork);

                Printer fromMerge;
                Printer toMerge;
                if (printerToMerge.PAPrintConnectType == PAPrintConnectType.LOGGED)
                {
                    toMerge = PerformLoggedMerge(printerToMerge, settingsRepository, printerRepository);
                    fromMerge = printerToMerge;
                    // Runs before the null check below, and copies the incoming printer's SNMP
                    // info onto the target.
                    fromMerge.CopyToPrintSnmpInfo(toMerge);
                }
                else
                {
                    toMerge = printerToMerge;
                    fromMerge = PerformNonLoggedMerge(printerToMerge, printerRepository);
                }

                // A non-logged Pass1 printer with no queue match gets itself back from
                // PerformNonLoggedMerge, so both references match and the method returns without
                // deleting anything.
                if (fromMerge == null || toMerge == null || ReferenceEquals(fromMerge, toMerge))
                {
                    return;
                }

                // Runs only after both sides are known distinct, so a printer never replaces its
                // own properties and is never deleted by merging with itself.
                toMerge.ReplaceProperties(fromMerge);

                var deviceMonitorRepository = _repositoryFactory.CreateDeviceMonitorRepository(unitOfWork);
                deviceMonitorRepository.UpdateMonitorPrinter(toMerge.DeviceMonitorPrinter);

                var logicalRepository = _repositoryFactory.CreateLogicalPrinterRepository(unitOfWork);
                // Logical printers are fetched by the source's Id before the source is deleted, so
                // none are left pointing at a removed device.
                var logicalPrinters = logicalRepository.GetLogicalPrintersByDeviceId(fromMerge.Id);

                foreach (var logicalPrinter in logicalPrinters)
                {
                    logicalRepository.ChangePhysicalPrinter(logicalPrinter, toMerge);
                }

                printerRepository.DeletePrinter(fromMerge);

                unitOfWork.Save();
            }
        }

        /// <summary>
        /// ToList materializes the logical printers before the unit of work is disposed.
        /// </summary>
        public List<LogicalPrinter> ListLogicalPrinterByPhysicalDeviceId(int id)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var logicalRepository = _repositoryFactory.CreateLogicalPrinterRepository(unitOfWork);
                return logicalRepository.GetLogicalPrintersByDeviceId(id).ToList();
            }
        }

        /// <summary>
        /// Looks up a printer by the source's parsed queue. A null lookup returns null for every
        /// merge type without throwing; only a found printer reaches the switch, where an unknown
        /// merge type throws.
        /// </summary>
        private Printer FindPrinterForMerge(Printer physicalPrinter, Printer fromMerge, IPrinterRepository printerRepository, PAPrintMergeType mergeType)
        {
            var result = printerRepository.GetMatchingPrinterForMerge(fromMerge.ParsedQueue);

            if (result != null)
            {
                switch (mergeType)
                {
                    case PAPrintMergeType.LogicalPrinter:
                        // For LogicalPrinter the match is kept only if one of its parsed queues
                        // has exactly the source's queue name.
                        if (!result.ParsedQueues.Any(q => q.Name == fromMerge.ParsedQueue))
                        {
                            result = null;
                        }
                        break;
                    case PAPrintMergeType.MergeSNMP:
                        // MergeSNMP replaces the physical printer's properties from the match but
                        // keeps its own SNMP driver name; MergeWSD keeps that same name in its WSD
                        // info instead.
                        var driverName = physicalPrinter.PrintSnmpInfo.DriverName;
                        physicalPrinter.ReplaceProperties(result);
                        physicalPrinter.PrintSnmpInfo.DriverName = driverName;
                        break;
                    case PAPrintMergeType.MergeWSD:
                        driverName = physicalPrinter.PrintSnmpInfo.DriverName;
                        physicalPrinter.ReplaceProperties(result);
                        physicalPrinter.PrintWSDInfo.DriverName = driverName;
                        break;
                    case PAPrintMergeType.LogicalPrinterType:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("mergeType", mergeType, null);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null only when a queue match exists, logged merging is off and the mode is
        /// Aggressive, which makes AutoMerge exit. In every other case the match itself is used
        /// only for that check, and the result is a logical printer found by mocked queue or by the
        /// printer itself. Its physical printer takes its properties from the record found by
        /// driver and queue id.
        /// </summary>
        private Printer PerformLoggedMerge(Printer incomingPrinter, ISettingsRepository settings, IPrinterRepository repository)
        {
            // We reverse this merge order so that we match logged printers
            // to existing physical printers which already have a driver...
            var result = PerformNonLoggedMerge(incomingPrinter, repository);
            if (result != null)
            {
                // With MergeLogged off and Aggressive mode a match gives null; with MergeLogged
                // on, or any other mode, execution falls through.
                if (!settings.MergeLogged)
                {
                    if (settings.AutoMergeMode == AutoMergeMode.Aggressive)
                    {
                        return null;
                    }
                }
            }

            // Otherwise, just find the logical printer...
            Printer logicalPrinter;
            // Queue id and driver id stay null when no queue is found or the queue has no driver,
            // and that pair is still passed to the driver lookup below.
            var queue = repository.GetMockedUpQueue(incomingPrinter);
            int? driverId = null;
            int? queueId = null;
            if (queue != null)
            {
                logicalPrinter = repository.GetLogicalPrinter(queue.Id, queue);
                queueId = queue.Id;
                if (queue.Driver != null)
                {
                    driverId = queue.Driver.Id;
                }
            }
            else
            {
                logicalPrinter = repository.GetLogicalPrinter(incomingPrinter);
            }

            var driverPrinter = repository.GetLogicalPrinter(driverId, queueId);
            // Copies the driver printer's properties onto the logical printer's physical printer
            // before that record is returned as the merge target.
            logicalPrinter.PhysicalPrinter.ReplaceProperties(driverPrinter);
            return logicalPrinter;
        }

        /// <summary>
        /// Sets the caller's logical printer from the hardware id and parsed queue, links it to the
        /// physical printer and returns the same physical printer object.
        /// </summary>
        private Printer AttachLogicalPrinter(Printer physicalPrinter, ref LogicalPrinter logicalPrinter, IPrinterRepository printerRepository, ILogicalPrinterRepository logicalRepository)
        {
            logicalPrinter = logicalRepository.GetLogicalPrinter(physicalPrinter.HardwareId, physicalPrinter.ParsedQueue, printerRepository);
            physicalPrinter.MatchLogicalPrinter(logicalPrinter);
            return physicalPrinter;
        }

        /// <summary>
        /// Returns a physical printer for the logical info and writes the logical printer found by
        /// hardware id and name into both the ref parameter and the info.
        /// </summary>
        private Printer GetPhysicalPrinterFromLogicalInfo(ref LogicalPrinter logicalPrinter, LogicalPrinterInfo incomingLogicalInfo, ILogicalPrinterRepository logicalRepository)
        {
            var physicalPrinter = incomingLogicalInfo.PhysicalPrinter;
            logicalPrinter = logicalRepository.GetLogicalPrinter(
                        incomingLogicalInfo.PhysicalPrinter.HardwareId, incomingLogicalInfo.Name, incomingLogicalInfo.PhysicalPrinter
                        );

            incomingLogicalInfo.LogicalPrinter = logicalPrinter;

            // An unsaved physical printer (Id 0) is swapped for the one that owns the found
            // logical printer, in both the return value and the info.
            if (incomingLogicalInfo.PhysicalPrinter.Id == 0)
            {
                physicalPrinter = logicalPrinter.PhysicalPrinter;
                incomingLogicalInfo.PhysicalPrinter = logicalPrinter.PhysicalPrinter;
            }
            else if (physicalPrinter.MacAddress != incomingLogicalInfo.PhysicalPrinter.MacAddress ||
                     physicalPrinter.IpAddress != incomingLogicalInfo.PhysicalPrinter.IpAddress)
            {
                // Update fresh data to physical printer
                incomingLogicalInfo.PhysicalPrinter.MapToPrinterUpdateEntity(physicalPrinter);
                physicalPrinter.DriverIs64 = incomingLogicalInfo.PhysicalPrinter.Architecture == Architecture.X64;
            }

            return physicalPrinter;
        }

        /// <summary>
        /// Only a logical printer with Id 0 triggers a Find, and a found record takes the incoming
        /// physical printer's properties. physicalFound is false after a lookup and true when the
        /// logical printer already had an Id.
        /// </summary>
        private void FindLogicalPrinter(Printer physicalPrinter, ref LogicalPrinter logicalPrinter,
            LogicalPrinterInfo incomingLogicalInfo, PAPrintMergeType mergeType, ILogicalPrinterRepository logicalRepository, out bool physicalFound)
        {
            if (logicalPrinter.Id == 0)
            {
                var result = logicalRepository.Find(physicalPrinter, physicalPrinter.ParsedQueue, false);

                if (result != null)
                {
                    result.ReplaceProperties(incomingLogicalInfo.PhysicalPrinter);
                }
                physicalFound = false;
            }
            else
            {
                physicalFound = true;
            }
        }

        /// <summary>
        /// Matches the incoming printer to the driver printer queue match.
        /// When found, copy all driver-like properties from the queue physical
        /// printer into the incoming physical printer.
        /// </summary>
        private Printer MatchToDriverPrinter(Printer physicalPrinter, ref LogicalPrinter logicalPrinter, LogicalPrinterInfo incomingLogicalInfo, IPrinterRepository printerRepository)
        {
            var result =
                printerRepository.GetMatchingQueueForDriverPrinter(incomingLogicalInfo.Queue);

            // Works on a duplicate, so the caller's physical printer keeps its properties and only
            // the returned copy carries the driver properties and merge type.
            physicalPrinter = physicalPrinter.Duplicate();
            physicalPrinter.CopyDriverProperties(result);

            physicalPrinter.PAPrintMergeType = incomingLogicalInfo.MergeType;

            // Note that it is using the queue port name as the match criteria.
            logicalPrinter = _repositoryFactory.CreateLogicalPrinterRepository(_unitOfWorkFactory.Create()).
                GetLogicalPrinter(physicalPrinter.HardwareId, incomingLogicalInfo.Queue.PortName, physicalPrinter);

            // The logical printer comes from a repository over a new unit of work made here, not
            // one passed in by a caller; the match links it to the copy.
            physicalPrinter.MatchLogicalPrinter(logicalPrinter);

            incomingLogicalInfo.LogicalPrinter = logicalPrinter;

            return physicalPrinter;
        }

        /// <summary>
        /// Resets the parsed printer to generic SNMP, then overwrites that DriverType with what the
        /// new info's ModuleInfoXml deserializes to. The result replaces the logical info's
        /// physical printer's properties; the logical info is otherwise left as it was.
        /// </summary>
        private void ReplaceLogicalPrinter(Printer parsedPrinter, LogicalPrinterInfo logicalPrinterInfo)
        {
            parsedPrinter.PrintSnmpInfo = new PrintSNMPInfo
            {
                DriverType = PADriverType.Generic
            };

            parsedPrinter.PAPrintConnectType = PAPrintConnectType.SNMP;

            var snmpInfo = (PAPrintSNMPInfo)SerializerHelper.Deserialize(parsedPrinter.PrintSnmpInfo.ModuleInfoXml, typeof(PAPrintSNMPInfo), parsedPrinter.PAPrintConnectType);
            parsedPrinter.PrintSnmpInfo.DriverType = snmpInfo.DriverType;

            logicalPrinterInfo.PhysicalPrinter.ReplaceProperties(parsedPrinter);
        }

        /// <summary>
        /// A queue string without ';' gets one lookup. With ';', each part is tried from last to
        /// first, then the whole string. For "A;B" that is "B", then "A", then "A;B". A null
        /// ParsedQueue throws at Contains. A Pass1 printer with no match returns itself, which
        /// AutoMerge treats as nothing to merge.
        /// </summary>
        private Printer PerformNonLoggedMerge(Printer physicalPrinter, IPrinterRepository printerRepository)
        {
            Printer result;
            if (!physicalPrinter.ParsedQueue.Contains(";"))
            {
                result = printerRepository.GetMatchingQueueForPrinter(physicalPrinter.ParsedQueue);
            }
            else
            {
                result = CheckCommaSeparatedQueues(physicalPrinter, printerRepository);
                if (result == null)
                {
                    result = printerRepository.GetMatchingQueueForPrinter(physicalPrinter.ParsedQueue);
                }
            }

            if (result == null && physicalPrinter.PAPrintPullPass == PAPrintPullPass.Pass1)
            {
                result = physicalPrinter;
            }

            return result;
        }

        // Parse out individual queues from comma separated list and find a match with them
        private Printer CheckCommaSeparatedQueues(Printer physicalPrinter, IPrinterRepository printerRepository)
        {
            Printer result = null;
            // The external split operator splits out individual queues. THere should always be at least 2 queues -
            // one for the queues while the physical printer is turned on and one while the physical printer is off.
            var splitQueues = physicalPrinter.ParsedQueue.Split(';');
            // The first match from the end wins and overwrites the printer's ParsedQueue with that
            // part: for "Q1;Q2" where both match, the result uses "Q2". Empty parts, as in "Q1;",
            // are looked up too.
            for (var i = splitQueues.Length - 1; i >= 0; i--)
            {
                var temp = printerRepository.GetMatchingQueueForPrinter(splitQueues[i]);
                if (temp != null)
                {
                    result = temp;
                    physicalPrinter.ParsedQueue = splitQueues[i];
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Fails when the validator, MAC or IP is null; empty strings pass this check. It then
        /// validates as an update with permissive MAC rules. A missing device monitor printer is
        /// created and saved at once, and one with a different hardware id is updated to match the
        /// printer.
        /// </summary>
        private ValidateResult ValidateMatchedPrinter(Printer incomingPrinter, IUnitOfWork unitOfWork)
        {
            if (incomingPrinter.Validator == null || incomingPrinter.MacAddress == null || incomingPrinter.IpAddress == null)
            {
                return new ValidateResult(false, $"Printer not validated successfully at DataLayer MatchCreatePrinter: '{incomingPrinter.Id}'");
            }

            // The validator must have been attached earlier; this method only switches on
            // permissive MAC handling before ValidateUpdate.
            incomingPrinter.Validator.MacPermissive = true;
            incomingPrinter.Validator.ValidateUpdate(incomingPrinter);
            if (!incomingPrinter.Validator.IsValid)
            {
                return new ValidateResult(false, incomingPrinter.Validator.ToString());
            }

            if (incomingPrinter.DeviceMonitorPrinter == null)
            {
                // After some investigation, it looks like a physical printer will sometimes arrive
                // from Detective without a device monitor printer --
                // Before performing other updates on the device monitor printer, we should
                // create a device monitor printer if it doesn't exist and save...
                incomingPrinter.DeviceMonitorPrinter = new DeviceMonitor.Printer
                {
                    HardwareId = incomingPrinter.HardwareId,
                    DeviceName = incomingPrinter.Name
                };

                var deviceMonitorRepository = _repositoryFactory.CreateDeviceMonitorRepository(unitOfWork);
                deviceMonitorRepository.AddMonitorPrinter(incomingPrinter.DeviceMonitorPrinter);

                // The save comes before the Id is read, so DeviceMonitorPrinterId takes the value
                // the new record has after it is stored.
                unitOfWork.Save();

                incomingPrinter.DeviceMonitorPrinterId = incomingPrinter.DeviceMonitorPrinter.Id;

            }
            else if (incomingPrinter.DeviceMonitorPrinter.HardwareId != incomingPrinter.HardwareId)
            {
                // Match HWID from device MONITOR printer
                incomingPrinter.DeviceMonitorPrinter.HardwareId = incomingPrinter.HardwareId;
            }

            return new ValidateResult(true, string.Empty);
        }

        /// <summary>
        /// Matches only whole strings of uppercase hex pairs with optional colons and keeps the
        /// last capture of the first group. "0A1B2C" gives "1B*****"; lowercase or other text comes
        /// back unchanged; null gives null.
        /// </summary>
        private string MaskMacAddress(object macAddress)
        {
            var r = new System.Text.RegularExpressions.Regex(@"^([0-9A-F]{2}:?)+([0-9A-F]{2})$");
            var text = macAddress?.ToString();
            if (text == null)
            {
                return null;
            }
            return r.Replace(text, @"$1*****");
        }

        /// <summary>
        /// ToArray materializes the ids before the unit of work is disposed; the list is always
        /// tagged as the Printer device type.
        /// </summary>
        public DMLocalDeviceIdList LocalPrinterIdList(string deviceFilter)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var printerRepository = _repositoryFactory.CreatePrinterRepository(unitOfWork);
                var ids = printerRepository.GetIds(deviceFilter).ToArray();

                return new DMLocalDeviceIdList
                {
                    Ids = ids,
                    DeviceType = DMDeviceType.Printer
                };
            }
        }

        /// <summary>
        /// A null ids array makes ToList throw ArgumentNullException before any query runs.
        /// </summary>
        public DMLocalDeviceInfoList GetLocalDeviceInfoList(int[] ids)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var printerRepository = _repositoryFactory.CreatePrinterRepository(unitOfWork);
                var printers = printerRepository.GetPrintersByIds(ids.ToList());

                var result = ToLocalDeviceInfoList(printers);

                return new DMLocalDeviceInfoList
                {
                    DeviceInfoList = result,
                    DeviceType = DMDeviceType.Printer
                };
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when there are no printers; LastSeen is filled from the
        /// printer's last job time.
        /// </summary>
        private List<DMLocalDeviceInfo> ToLocalDeviceInfoList(List<Printer> printers)
        {
            List<DMLocalDeviceInfo> result = null;

            if (printers != null && printers.Count > 0)
            {
                result = printers.Select(p => new DMLocalDeviceInfo
                {
                    Enabled = p.Enabled,
                    Id = p.Id,
                    LastSeen = p.LastJobTime
                }).ToList();
            }

            return result;
        }

        /// <summary>
        /// deviceId is a physical device: each of its logical printers is added to the group, read
        /// through the printer repository. The result is success even when the device has none.
        /// </summary>
        public ValidateResult AddToGroup(int deviceId, int groupId)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var printerRepository = _repositoryFactory.CreatePrinterRepository(unitOfWork);

                foreach (var item in printerRepository.GetLogicalPrintersByDeviceId(deviceId))
                {
                    printerRepository.AddToGroup(item.Id, groupId);
                }

                unitOfWork.Save();
            }
            return new ValidateResult(true, string.Empty);
        }

        /// <summary>
        /// Mirrors AddToGroup, removing each logical printer of the device from the group.
        /// </summary>
        public ValidateResult RemoveFromGroup(int deviceId, int groupId)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var printerRepository = _repositoryFactory.CreatePrinterRepository(unitOfWork);

                foreach (var item in printerRepository.GetLogicalPrintersByDeviceId(deviceId))
                {
                    printerRepository.RemoveFromGroup(item.Id, groupId);
                }

                unitOfWork.Save();
            }
            return new ValidateResult(true, string.Empty);
        }

        /// <summary>
        /// Resolves the physical printer for a new logical printer: an unsaved one (Id 0) is
        /// replaced by a stored match found with a deep load if there is one, or else saved as new.
        /// The physical printer is then enabled, and the logical printer is saved with its Queue
        /// cleared.
        /// </summary>
        public void CreateLogicalPrinter(LogicalPrinter printer)
        {
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var physicalPrinterRepository = _repositoryFactory.CreatePhysicalPrinterRepository(unitOfWork);

                if (printer.PhysicalPrinter.Id == 0)
                {
                    // Search for matching printer
                    var physicalPrinter = physicalPrinterRepository.Find(printer.PhysicalPrinter, true);
                    if (physicalPrinter == null)
                    {
                        physicalPrinterRepository.Save(printer.PhysicalPrinter);
                    }
                    else
                    {
                        printer.PhysicalPrinter = physicalPrinter;
                        // The stored physical printer replaces the incoming one on the logical
                        // printer before the two are linked.
                        printer.PhysicalPrinter.MatchLogicalPrinter(printer);
                    }
                }
                else
                {
                    printer.PhysicalPrinter.MatchLogicalPrinter(printer);
                }
                printer.PhysicalPrinter.Enabled = true;
                printer.Queue = null;
                physicalPrinterRepository.Save(printer);
            }
        }
    }
}
