/*
 * Copies a task's name, id, export destination type and status into one row of the export list;
 * mapping a row back onto the task changes nothing.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport
{
    public class ExportListItemMapper : BaseAbstractDomainModelMapper<ExportListItemViewModel, PATaskWithStatus>
    {
        /// <summary>
        /// Leaves the task unchanged, because no row value is copied back.
        /// </summary>
        public override void MapToDomain(PATaskWithStatus existingDomain, ExportListItemViewModel model)
        {
        }

        public override void MapToModel(ExportListItemViewModel existingModel, PATaskWithStatus domainModel)
        {
            existingModel.TaskName = domainModel.Task.Name;
            existingModel.TaskId = domainModel.Task.TaskId;
            // The task must be a BaseJobExporter with a Destination set, or the cast or the
            // property access throws.
            existingModel.ExportDestinationType = ((RALNOTEC.JobExport.BaseJobExporter)domainModel.Task).Destination.DestinationType;
            // Status goes through the shared model mapper (null when the export never ran).
            existingModel.Status = domainModel.Status == null ? null : SafeMapper.Map<Models.PATaskStatus, TaskStatusViewModel>(domainModel.Status);
        }
    }
}
