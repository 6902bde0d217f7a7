/*
 * Copies fields between the incomplete builds list row and the PATaskStatus domain record, in both
 * directions. Unlike the in-progress mapper, it carries the end time and state but no progress or
 * start time.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.ReportBuild
{
    public class IncompleteListItemMapper : BaseModelMapper<IncompleteListItemViewModel, PATaskStatus>
    {
        public override void MapToDomain(PATaskStatus existingDomain, IncompleteListItemViewModel model)
        {
            existingDomain.EndTimeStamp = model.EndTimeStamp;
            existingDomain.Message = model.Message;
            // The row's ReportName maps to the status's Name.
            existingDomain.Name = model.ReportName;
            existingDomain.TaskStatusId = model.TaskStatusId;
            // A null ReportId is stored as 0, and only AdHoc becomes AdhocReportBuild.
            existingDomain.AssociatedObjectId = model.ReportId.GetValueOrDefault();
            existingDomain.TaskClass = model.ReportType == ReportType.AdHoc ? PATaskClass.AdhocReportBuild : PATaskClass.CannedReportBuild;
            existingDomain.State = model.TaskState;
        }

        public override void MapToModel(IncompleteListItemViewModel existingModel, PATaskStatus domainModel)
        {
            // A status without an end time yields DateTime.MinValue on the row.
            existingModel.EndTimeStamp = domainModel.EndTimeStamp.GetValueOrDefault();
            existingModel.Message = domainModel.Message;
            existingModel.ReportName = domainModel.Name;
            existingModel.TaskStatusId = domainModel.TaskStatusId;
            existingModel.ReportId = domainModel.AssociatedObjectId;
            // Other task classes read back as Canned.
            existingModel.ReportType = domainModel.TaskClass == PATaskClass.AdhocReportBuild ? ReportType.AdHoc : ReportType.Canned;
            existingModel.TaskState = domainModel.State;
        }
    }
}
