using System;
using System.Linq;
using AutoMapper.QueryableExtensions;
using BrareTra.RALNOTEC.AppLayer;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal partial class PrinterRepository
    {
        ///<summary>
        /// Builds a view query that is suitable for insertion back into the database.
        ///</summary>
        IQueryable<Printer> BuildSaveablePrinterViewQuery(IQueryable<Printer> physicalPrinters)
        {
            // Leaves out rows on either placeholder port and DirectIP printers; every search and
            // enriched query starts from this filter.
            var mutable = physicalPrinters
                // ignore devices that are attached to queues
                .Where(pv => pv.Port != DirectIPSettings.IpHostPlaceholder)
                // Server printers don't count either
                .Where(p => p.PAPrintConnectTypeId != (int)PAPrintConnectType.DirectIP)
                .Where(p => p.Port != DirectIPSettings.IpHttpPlaceholder);
            return mutable;
        }

        ///<summary>
        /// Same as above, but when keepHostPlaceholder is set only rows on the host placeholder port are kept.
        ///</summary>
        private IQueryable<Printer> BuildSaveablePrinterViewQuery(IQueryable<Printer> printers, bool keepHostPlaceholder)
        {
            return keepHostPlaceholder
                ? printers.Where(p => p.Port == DirectIPSettings.IpHostPlaceholder && p.PAPrintConnectTypeId != (int)PAPrintConnectType.DirectIP)
                : BuildSaveablePrinterViewQuery(printers);
        }

        ///<summary>
        /// Builds a 'light version' of query to get raw data... We can then enrich this data in a query
        /// of the selected printers in a second query if there are too many to sort easily
        ///</summary>
        IQueryable<PrinterListItem> BuildPrinterViewQueryForSearch(PrinterSearchCriteria printerSearchCriteria)
        {
            // Make guarantees about the kinds of printers we want to get
            bool unassignedOnly = printerSearchCriteria.RelatedModelId == null && printerSearchCriteria.ShowUnassignedQueuesOnly == true;
            var mutable = BuildSaveablePrinterViewQuery(ContextRead.Printers, unassignedOnly);

            // if these parameters are passed in, these take precedence in creating our list
            if (printerSearchCriteria.RelatedModelId != null)
            {
                // A related model takes precedence, and none of the filters in the else branch
                // apply. A type not listed in the cases leaves the query unfiltered.
                switch (printerSearchCriteria.RelatedModelTypeId)
                {
                    case ModelTypes.LOCATION:
                        mutable = mutable.Where(printer => printer.PhysicalPrinter.LocationId == printerSearchCriteria.RelatedModelId);
                        break;

                    case ModelTypes.PRINT_PROFILE:
                        mutable = mutable.Where(printer => printer.PhysicalPrinter.PrintProfileId == printerSearchCriteria.RelatedModelId);
                        break;

                    case ModelTypes.TONER:
                        mutable = mutable.Where(printer =>
                            printer.PhysicalPrinter.PrintProfile.Rows.Any(row => row.TonerId == printerSearchCriteria.RelatedModelId));
                        break;

                    case ModelTypes.OPERATIONAL_COST:
                        mutable = mutable.Where(printer =>
                            printer.PhysicalPrinter.PrintProfile.OperationalCostProfile.OperationalCosts.Any(op => op.OperationalCostId == printerSearchCriteria.RelatedModelId));
                        break;

                    case ModelTypes.GROUP:
                        
                        // Group members are mapped to their physical printers, and the same
                        // saveable filter is applied to them before their ids are taken.
                        var physicalIds = BuildSaveablePrinterViewQuery(ContextRead.GroupMembers
                                .Where(ge => ge.GroupId == printerSearchCriteria.RelatedModelId).Select(ge => ge.Printer.PhysicalPrinter))
                                .Select(p => p.PrinterId);

                        mutable = mutable.Where(printer => physicalIds.Contains(printer.PhysicalPrinter.PrinterId));
                        break;
                }
            }
            else
            {
                // otherwise apply the relevant search and filter criteria
                if (printerSearchCriteria.ShowLogicalOnlyPrinters)
                {
                    // Replaces the base query with logical printers, so this has to run before any
                    // other filter is added.
                    mutable = BuildSaveablePrinterViewQuery(ContextRead.LogicalPrinters, unassignedOnly);
                }

                // if they choose any non printer connect type, lets filter on 'has jobs'

                if (printerSearchCriteria.DistinctOnly == true)
                {
                    // With DistinctOnly set, rows whose PrinterId is null are filtered out.
                    mutable = mutable.Where(printer => printer.PrinterId != null);
                }

                // Only the first matching flag in this chain applies; ShowNoPrinter outranks
                // no-toner, last scan, connect type and has-jobs.
                if (printerSearchCriteria.ShowNoPrinter == true)
                {
                    mutable = mutable.Where(printer => printer.PhysicalPrinter.IsTemporaryPrinter == true);
                }
                else if (printerSearchCriteria.ShowNoTonerOnly == true)
                {
                    mutable = mutable.Where(printer => printer.PhysicalPrinter.IsNotAssociatedWithToner == true);
                }
                else if (printerSearchCriteria.lastScan == true)
                {
                    // filter using the same algorithm for all print users
                    int lastScanDays = SupportContext.LastScanDays;
                    // With LastScanDays of 30 this is 30 days before now; an older scan or job, or
                    // none, counts as stale.
                    DateTime tooOldAfterThisDate = DateTime.Now.AddDays(lastScanDays * -1);

                    // devices that are not connected via DirectIP go by the last scan of their logicals,
                    // DirectIP devices go by their last job
                    mutable = mutable.Where(printer =>
                        ContextRead.LogicalPrinters.Any(logical => logical.PhysicalId == printer.PrinterId && logical.PAPrintConnectTypeId != (int)PAPrintConnectType.DirectIP && (logical.LastScan == null || logical.LastScan < tooOldAfterThisDate)) ||
                        (printer.HasPrintManagerJobs == false && ContextRead.LogicalPrinters.Any(logical => logical.PhysicalId == printer.PrinterId && logical.PAPrintConnectTypeId == (int)PAPrintConnectType.DirectIP) && (printer.LastJobTime == null || printer.LastJobTime < tooOldAfterThisDate)));
                }
                else if (printerSearchCriteria.ConnectType != null && (PAPrintConnectType)printerSearchCriteria.ConnectType != PAPrintConnectType.LocalWinSpool)
                {
                    // * first arg, is any of the logicals associated with this physical
                    mutable = mutable.Where(printer => ContextRead.Printers.Any(logical => logical.PhysicalPrinter.PrinterId == printer.PrinterId && (int)printerSearchCriteria.ConnectType == logical.PAPrintConnectTypeId && logical.HasJobs));
                }
                else if (printerSearchCriteria.HasJobsValue != null)
                {
                    mutable = mutable.Where(printer => printer.HasJobs == printerSearchCriteria.HasJobsValue);
                }

                if (printerSearchCriteria.ShowUnassignedQueuesOnly == true)
                {
                    // Unassigned queues are on the host placeholder, lack a serial and asset
                    // number, are not temporary, and are unclassified.
                    mutable = mutable.Where(printer => printer.Port == DirectIPSettings.IpHostPlaceholder && (printer.PhysicalPrinter.DeviceSerialNumberNormalized == null
                        && printer.PhysicalPrinter.DeviceAssetNumberNormalized == null
                        && printer.PhysicalPrinter.IsTemporaryPrinter == false) && printer.DeviceTypeId == DeviceTypes.UNCLASSIFIED
                    );
                }

                if (printerSearchCriteria.GroupMemberSearchCriteria != null)
                {
                    var physicalIds = BuildPhysicalPrinterIdQuery(printerSearchCriteria.GroupMemberSearchCriteria);
                    // The cast assumes PhysicalId is set; rows without one cannot match.
                    mutable = mutable.Where(printerView => physicalIds.Contains((int)printerView.PhysicalId));
                }

                if (printerSearchCriteria.InPlaceAssetsOnly)
                {
                    mutable = mutable.Where(printer => printer.IsInPlaceAsset);
                }
            }

            // Apply the filter text filter which most users will use as well

            if (!printerSearchCriteria.FilterText.IsNullOrWhiteSpace())
            {
                // The filter text is normalized the same way as MetaData_Normal, so the comparison
                // is on like-for-like values. It applies in both branches above.
                var filterText = SpecialCodes.Normalize(printerSearchCriteria.FilterText);
                mutable = mutable.Where(pv => pv.MetaData_Normal.Value.Contains(filterText));
            }

            // No tracking, since the rows are only projected into list items.
            return mutable.AsNoTracking().ProjectTo<PrinterListItem>();
        }

        ///<summary>
        /// Solves a rather common problem when it comes to filtering on a many to many relationships with
        /// EF
        /// 
        ///Picture a standard many to many relationship like this : 
        /// Printer     PrinterGroup        Group
        /// - 1         - 10 -> 1           - 1 "Group A"
        /// - 2         - 11 -> 1           - 2 "Group B"
        /// ...         - 12 -> 2 
        /// - 9         - 19 -> 2
        /// - 10
        /// - 11        
        /// 
        /// The old way of doing it is to filter bottom up like this:
        /// 
        /// 	Group g = Database.Groups.Find(groupId);
        /// 	results = g.Printers;
        /// 
        /// This does a costly join to get at the printers, instead we go top down using another query to 
        /// find the many to many relationship and then querying the results of that query 
        /// 
        /// Ex. get me the printers who have groupid x
        /// 
        /// * no filter when no search criteria are present
        ///</summary>
        IQueryable<int> BuildPhysicalPrinterIdQuery(GroupMemberSearchCriteria searchCriteria)
        {
            // filtering on group assignment
            if (searchCriteria.GroupId != null)
            {
                // Membership is checked twice: the GroupMembers row and the printer's own Group
                // must both carry the requested group id.
                IQueryable<int?> groupMemberPrinterIdsInGroup = ContextRead.GroupMembers
                                                                            .Where(pg => pg.GroupId == searchCriteria.GroupId)
                                                                            .Where(pg => pg.Printer != null && pg.Printer.Group != null && pg.Printer.Group.GroupId == searchCriteria.GroupId)
                                                                            .Select(pg => pg.PrinterId);

                // Member printer ids are turned into their physical printer ids so that logical
                // members match their physical device.
                var physicalIds = ContextRead.Printers.Where(p => groupMemberPrinterIdsInGroup.Contains(p.PrinterId)).Select(p => p.PhysicalPrinterId);

                return BuildEnrichedPrinterViewQuery(false, ContextRead.Printers).ProjectTo<PrinterListItem>()
                                                        .Where(pv => pv.PhysicalId != null && physicalIds.Contains((int)pv.PhysicalId))
                                                        .Select(pv => (int)pv.PhysicalId);
            }

            // filtering on model id
            if (searchCriteria.GroupModelId != null && searchCriteria.GroupModelTypeId != null)
            {
                // Any other model type falls through to the unfiltered query at the end.
                switch (searchCriteria.GroupModelTypeId)
                {
                    case ModelTypes.GROUP:
                        IQueryable<int?> groupCollection = ContextRead.GroupMembers.Where(pg => pg.GroupId == searchCriteria.GroupModelId).Select(pg => pg.PrinterId);

                        var physicalIds = ContextRead.Printers.Where(p => groupCollection.Contains(p.PrinterId)).Select(p => p.PhysicalPrinterId);

                        return BuildEnrichedPrinterViewQuery(false, ContextRead.Printers).ProjectTo<PrinterListItem>()
                                                                .Where(pv => pv.PhysicalId != null && physicalIds.Contains((int)pv.PhysicalId))
                                                                .Select(pv => (int)pv.PhysicalId);

                    case ModelTypes.PRINTER:
                    case ModelTypes.PRINTER_DIRECT_IP:
                        // The selected value is the same id as the filter, so this only confirms
                        // that some printer points to that physical printer.
                        IQueryable<int?> queryPhysicalPrinterId = ContextRead.Printers.Where(p => p.PhysicalPrinterId == searchCriteria.GroupModelId)
                                                                            .Select(p => p.PhysicalPrinterId);

                        return BuildEnrichedPrinterViewQuery(false, ContextRead.Printers).ProjectTo<PrinterListItem>()
                                                                .Where(pv => pv.PhysicalId != null && queryPhysicalPrinterId.Contains((int)pv.PhysicalId))
                                                                .Select(pv => (int)pv.PhysicalId);
                }
            }

            // With no criteria every saveable printer's physical id is returned, so there is no
            // filter; a null PhysicalId cannot be cast to int.
            return BuildEnrichedPrinterViewQuery(false, ContextRead.Printers).ProjectTo<PrinterListItem>().Select(pv => (int)pv.PhysicalId);
        }

        /// <summary>
        /// Builds an enriched version of query to get all the data we need about the printers.
        /// </summary>
        IQueryable<Printer> BuildEnrichedPrinterViewQuery(bool inPlaceAssetsOnly, IQueryable<Printer> printers)
        {
            // The same base exclusions as the search query, so the enriched page lines up with the
            // light query's results.
            var query = BuildSaveablePrinterViewQuery(printers);
            if (inPlaceAssetsOnly)
            {
                query = query.Where(p => p.IsInPlaceAsset);
            }

            return query;
        }

    }
}
