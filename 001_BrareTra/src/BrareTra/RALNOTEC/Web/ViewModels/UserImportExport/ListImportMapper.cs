/*
 * Fills one import list row from a task and its latest status. It copies the importer's id, name
 * and source type, and converts the status with TaskStatusMapper or leaves it null.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    public class ListImportMapper : BaseAbstractDomainModelMapper<ListImportViewModel, PATaskWithStatus>
    {
        public override void MapToModel(ListImportViewModel existingModel, PATaskWithStatus domainModel)
        {
            // Throws InvalidCastException unless the task is a UserImporter.
            var importer = (BrareTra.RALNOTEC.UserImportExport.UserImporter)domainModel.Task;
            existingModel.TaskId = importer.TaskId;
            existingModel.TaskName = importer.Name;
            // With no source, the row gets the enum's default value.
            existingModel.ImportSourceType = importer.Source == null ? default(BrareTra.RALNOTEC.ImportExport.PAImportSourceType) : importer.Source.SourceType;
            existingModel.Status = domainModel.Status == null ? null : new TaskStatusMapper().MapToModel(domainModel.Status);
        }

        public override void MapToDomain(PATaskWithStatus existingDomain, ListImportViewModel model)
        {
        }
    }
}
