/*
 * Pairs a delivery-run view model with a report delivery task, but both mapping directions copy
 * nothing, so passing either object through leaves it as it was.
 */
using BrareTra.RALNOTEC.Binder;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.ReportBuild
{
    public class DeliverReportRunMapper : BaseModelMapper<DeliverReportRunViewModel, ReportDeliveryTask>
    {
        public override void MapToModel(DeliverReportRunViewModel existingModel, ReportDeliveryTask domainModel)
        {            
        }

        public override void MapToDomain(ReportDeliveryTask existingDomain, DeliverReportRunViewModel model)
        {
        }
    } 
}
