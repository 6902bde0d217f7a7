/*
 * Fills one export list row from a task and its latest status by copying the exporter's id, name
 * and destination type, and converting the status with TaskStatusMapper.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    public class ListExporterMapper : BaseAbstractDomainModelMapper<ListExportViewModel, PATaskWithStatus>
    {
        public override void MapToModel(ListExportViewModel existingModel, PATaskWithStatus domainModel)
        {
            // The task must be a BaseUserExporter; any other task type throws InvalidCastException
            // here.
            var exporter = (BrareTra.RALNOTEC.UserImportExport.BaseUserExporter)domainModel.Task;
            existingModel.TaskId = exporter.TaskId;
            existingModel.TaskName = exporter.Name;
            // With no destination, the row gets the enum's default value.
            existingModel.ExportDestinationType = exporter.Destination == null ? default(BrareTra.RALNOTEC.ImportExport.PAExportDestinationType) : exporter.Destination.DestinationType;
            existingModel.Status = domainModel.Status == null ? null : new TaskStatusMapper().MapToModel(domainModel.Status);
        }
    }
}
