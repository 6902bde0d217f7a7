using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport
{
    public class ExportListItemMapper : BaseAbstractDomainModelMapper<ExportListItemViewModel, PATaskWithStatus>
    {
        /// <summary>
        /// Left empty because export list items are read-only and are never mapped back onto a
        /// task.
        /// </summary>
        public override void MapToDomain(PATaskWithStatus existingDomain, ExportListItemViewModel model)
        {
        }

        public override void MapToModel(ExportListItemViewModel existingModel, PATaskWithStatus domainModel)
        {
            existingModel.TaskName = domainModel.TaskName;
            existingModel.TaskId = domainModel.TaskId;
            existingModel.ExportDestinationType = domainModel.ExportDestinationType;
            // Status goes through the shared model mapper, so a mapping from the task status type
            // to TaskStatusViewModel must be registered there.
            existingModel.Status = ModelMapper.Map<TaskStatusViewModel>(domainModel.Status);
        }
    }
}
