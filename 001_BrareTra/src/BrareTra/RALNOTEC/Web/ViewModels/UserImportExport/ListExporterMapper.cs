using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    /// <summary>
    /// Maps between a row in the export task list and a task with its status.
    /// </summary>
    public class ListExporterMapper : BaseAbstractDomainModelMapper<ListExportViewModel, PATaskWithStatus>
    {
        public override void MapToModel(ListExportViewModel existingModel, PATaskWithStatus domainModel)
        {
        }
    }
}
