using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The printers clients report and print to, on the BrareTra context (table Printer), written
    /// from the client web API's calls (PrintersController, JobsController); 001's and 004's
    /// PrinterService are other designs (see README). A printer is known by its MAC address, else
    /// by its host and name. Each call opens its own unit of work. The admin site's printers
    /// screen lists (Search), shows, updates and deletes them. The members nothing in the
    /// build calls (logical printers, searches, groups, merges, local devices) answer
    /// NotSupportedException.
    /// </summary>
    public class PrinterService : BaseService, IPrinterService
    {
        public PrinterService()
            : base(new UnitOfWorkFactory(), new RepositoryFactory())
        {
        }

        public PrinterService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
        }

        public Printer GetPrinterById(int id)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                return ((BrareTraUnitOfWork)unitOfWork).DataContext.Printers.Find(id);
            }
        }

        public Printer FindExistingPrinter(Printer printerToMatch, bool deepLoad = false)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var printers = ((BrareTraUnitOfWork)unitOfWork).DataContext.Printers;
                if (!string.IsNullOrWhiteSpace(printerToMatch.MACAddress))
                    return printers.FirstOrDefault(p => p.MACAddress == printerToMatch.MACAddress);
                var host = (printerToMatch.Host ?? "").ToLower();
                var name = (printerToMatch.Name ?? "").ToLower();
                return printers.FirstOrDefault(p => (p.Host ?? "").ToLower() == host && (p.Name ?? "").ToLower() == name);
            }
        }

        public ValidateResult MatchCreatePrinter(ref Printer printerToMatch, bool deepLoad = false)
        {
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
            if (validate && string.IsNullOrWhiteSpace(printer.Name))
                result.AddError("Printer Name is required.", "Name");
            if (!result.Success)
                return result;

            if (printer.CompanyId == 0)
                printer.CompanyId = 1;
            printer.DateModified = DateTime.Now;
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                ((BrareTraUnitOfWork)unitOfWork).DataContext.Printers.Add(printer);
                unitOfWork.Commit();
            }
            return result;
        }

        public PrinterListItem GetPrinterAsListItem(int id)
        {
            throw new NotSupportedException();
        }

        public LogicalPrinter GetLogicalPrinterById(int id)
        {
            throw new NotSupportedException();
        }

        public List<LogicalPrinter> ListLogicalPrinterByPhysicalDeviceId(int id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Printers whose name, host or port hold the filter text, of the profile (when above 0)
        /// and connection type (when one of the type's values) asked for, ordered by name.
        /// </summary>
        public List<PrinterListItem> Search(PrinterSearchCriteria criteria, PagingInfo pageInfo, out int numberOfPrinters)
        {
            List<Printer> printers;
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                printers = ((BrareTraUnitOfWork)unitOfWork).DataContext.Printers.ToList();
            }
            var text = (criteria.FilterText ?? "").ToLower();
            var found = printers.Where(p => text == ""
                    || new[] { p.Name, p.Host, p.Port }.Any(v => (v ?? "").ToLower().Contains(text)))
                .Where(p => criteria.PrinterProfileId <= 0 || p.PrintProfileId == criteria.PrinterProfileId)
                .Where(p => !Enum.IsDefined(typeof(ElmeNixConnectType), criteria.ConnectionType) || p.ConnectionType == criteria.ConnectionType)
                .OrderBy(p => p.Name)
                .ToList();
            numberOfPrinters = found.Count;
            return found.Skip(pageInfo.PageIndex * pageInfo.PageSize).Take(pageInfo.PageSize)
                .Select(p => new PrinterListItem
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
                    PrinterProfileId = p.PrintProfileId
                }).ToList();
        }

        /// <summary>
        /// The printers Search finds for the text (any profile and connection) that no queue prints to.
        /// </summary>
        public List<PrinterListItem> FilterNonQueue(string filterText, PagingInfo pageInfo, out int totalCount)
        {
            HashSet<int> queuePrinters;
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                queuePrinters = new HashSet<int>(((BrareTraUnitOfWork)unitOfWork).DataContext.Queues.Where(q => q.PrinterId != null).Select(q => q.PrinterId.Value).ToList());
            var found = Search(new PrinterSearchCriteria { FilterText = filterText, ConnectionType = (ElmeNixConnectType)(-1) }, new PagingInfo { PageSize = int.MaxValue }, out totalCount)
                .Where(p => !queuePrinters.Contains(p.DeviceId)).ToList();
            totalCount = found.Count;
            return found.Skip(pageInfo.PageIndex * pageInfo.PageSize).Take(pageInfo.PageSize).ToList();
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
            throw new NotSupportedException();
        }

        public ValidateResult Update(Printer printer)
        {
            var result = new ValidateResult();
            printer.DateModified = DateTime.Now;
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var context = ((BrareTraUnitOfWork)unitOfWork).DataContext;
                context.Printers.Attach(printer);
                context.Entry(printer).State = System.Data.Entity.EntityState.Modified;
                unitOfWork.Commit();
            }
            return result;
        }

        public void SetLastJobTime(int id)
        {
            throw new NotSupportedException();
        }

        public ValidateResult Delete(int id)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var printers = ((BrareTraUnitOfWork)unitOfWork).DataContext.Printers;
                var printer = printers.Find(id);
                if (printer != null)
                {
                    printers.Remove(printer);
                    unitOfWork.Commit();
                }
            }
            return new ValidateResult();
        }

        public ValidateResult DeleteLogical(int id)
        {
            throw new NotSupportedException();
        }

        public ValidateResult RemoveFromGroup(int id, int groupId)
        {
            throw new NotSupportedException();
        }

        public void AutoMerge(Printer printer)
        {
            throw new NotSupportedException();
        }

        public void MergePrinter(int mergeFromDeviceId, int mergeToDeviceId, ElmeNixMergeType mergeType)
        {
            throw new NotSupportedException();
        }

        public DMLocalDeviceIdList LocalPrinterIdList(string deviceFilter)
        {
            throw new NotSupportedException();
        }

        public DMLocalDeviceInfoList GetLocalDeviceInfoList(int[] ids)
        {
            throw new NotSupportedException();
        }
    }
}
