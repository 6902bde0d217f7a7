/*
 * Flattens a report build and its optional delivery status into one row of a completed-builds
 * list. The build's fields are copied directly, with the completion time shown as EndTimeStamp and
 * a path check run while mapping. Delivery fields are filled only when a delivery status exists.
 * The reverse mapping changes nothing.
 */
using System;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.ReportBuild
{
    public class CompletedListItemMapper : BaseModelMapper<CompletedListItemViewModel, ReportBuildWithDeliveryStatus>
    {
        public override void MapToDomain(ReportBuildWithDeliveryStatus existingDomain, CompletedListItemViewModel model)
        {
        }

        public override void MapToModel(CompletedListItemViewModel existingModel, ReportBuildWithDeliveryStatus domainModel)
        {
            existingModel.ReportBuildId = domainModel.ReportBuild.ReportBuildId;
            existingModel.ReportId = domainModel.ReportBuild.ReportId;
            existingModel.ReportType = domainModel.ReportBuild.ReportType;
            existingModel.ReportName = domainModel.ReportBuild.ReportName;
            existingModel.EndTimeStamp = domainModel.ReportBuild.CompletionTimeStamp;
            // PathsExist is called on each mapping, so the flag reflects the paths when the row is
            // built.
            existingModel.PathsAreValid = domainModel.ReportBuild.PathsExist();
            // With no delivery status, ReportDeliveryId and ReportDeliveryState keep whatever the
            // passed-in model already held, which is null for a new model.
            if (domainModel.DeliveryStatus != null)
            {
                existingModel.ReportDeliveryId = domainModel.DeliveryStatus.TaskStatusId;
                existingModel.ReportDeliveryState = domainModel.DeliveryStatus.State;
            }
        }
    }

    public class CompletedListItemViewModel
    {
        public int ReportBuildId { get; set; }
        public int? ReportId { get; set; }
        public ReportType ReportType { get; set; }
        public string ReportName { get; set; }
        public int? ReportDeliveryId { get; set; }
        public PATaskState? ReportDeliveryState { get; set; }
        public DateTime? EndTimeStamp { get; set; }
        public bool PathsAreValid { get; set; }
    }
}
