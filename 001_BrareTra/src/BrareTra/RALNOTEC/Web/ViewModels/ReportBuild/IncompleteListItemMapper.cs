using System.Collections.Generic;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.ReportBuild
{
    /// <summary>
    /// Copies between a task status record and one row of the list of runs that ended unfinished.
    /// </summary>
    public class IncompleteListItemMapper : BaseModelMapper<IncompleteListItemViewModel, PATaskStatus>
    {
        /// <summary>
        /// Writes into PATask and ReportBuild on the existing record, so both must already be
        /// non-null. A null ReportId is stored as 0.
        /// </summary>
        public override void MapToDomain(PATaskStatus existingDomain, IncompleteListItemViewModel model)
        {
            existingDomain.EndTimeStamp = model.EndTimeStamp;
            existingDomain.Message = model.Message;
            existingDomain.PATask.Name = model.ReportName;
            existingDomain.Id = model.TaskStatusId;
            // GetValueOrDefault turns a missing report id into 0 instead of throwing.
            existingDomain.ReportBuild.Id = model.ReportId.GetValueOrDefault();
            existingDomain.PATask.PATaskClass = CreateDomainFromModel(model.ReportType);
            existingDomain.State = model.TaskState;
        }

        /// <summary>
        /// Reads PATask, PATaskClass and ReportBuild from the record, so all three must be
        /// non-null. The report type comes from the task class.
        /// </summary>
        public override void MapToModel(IncompleteListItemViewModel existingModel, PATaskStatus domainModel)
        {
            existingModel.EndTimeStamp = domainModel.EndTimeStamp;
            existingModel.Message = domainModel.Message;
            existingModel.ReportName = domainModel.PATask.Name;
            existingModel.TaskStatusId = domainModel.Id;
            existingModel.ReportId = domainModel.ReportBuild.Id;
            existingModel.ReportType = domainModel.PATask.PATaskClass.AsReportTypeClassDefinition();
            existingModel.TaskState = domainModel.State;
        }
    }
}
