/*
 * Copies task status fields between the in-progress list row and the PATaskStatus domain record,
 * in both directions. The row's BuildId is the status's TaskStatusId, and its ReportId is the
 * status's AssociatedObjectId.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.ReportBuild
{
    public class InProgressListItemMapper : BaseModelMapper<InProgressListItemViewModel, PATaskStatus>
    {
        public override void MapToDomain(PATaskStatus existingDomain, InProgressListItemViewModel model)
        {
            existingDomain.TaskStatusId = model.BuildId;
            existingDomain.CurrentProgress = model.CurrentProgress;
            existingDomain.MaxProgress = model.MaxProgress;
            existingDomain.Message = model.Message;
            existingDomain.Name = model.Name;
            existingDomain.StartTimeStamp = model.StartTimeStamp;
            existingDomain.State = model.State;
            // A null ReportId is stored as 0.
            existingDomain.AssociatedObjectId = model.ReportId.GetValueOrDefault();
            // Only AdHoc becomes AdhocReportBuild; any other report type is recorded as a canned
            // build.
            existingDomain.TaskClass = model.ReportType == ReportType.AdHoc ? PATaskClass.AdhocReportBuild : PATaskClass.CannedReportBuild;
        }

        public override void MapToModel(InProgressListItemViewModel existingModel, PATaskStatus domainModel)
        {
            existingModel.BuildId = domainModel.TaskStatusId;
            // Null progress values on the domain show as 0 on the row; for example, a task with no
            // MaxProgress yields MaxProgress 0.
            existingModel.CurrentProgress = domainModel.CurrentProgress ?? 0;
            existingModel.MaxProgress = domainModel.MaxProgress ?? 0;
            existingModel.Message = domainModel.Message;
            existingModel.Name = domainModel.Name;
            existingModel.StartTimeStamp = domainModel.StartTimeStamp;
            existingModel.State = domainModel.State;
            existingModel.ReportId = domainModel.AssociatedObjectId;
            // Any task class other than AdhocReportBuild reads back as Canned.
            existingModel.ReportType = domainModel.TaskClass == PATaskClass.AdhocReportBuild ? ReportType.AdHoc : ReportType.Canned;
        }
    }
}
