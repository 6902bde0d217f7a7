/*
 * Maps between the PDF preview form and a ReportBuild domain object; the preview action picks the
 * build's task class.
 */
using System.Web;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Factory;

namespace BrareTra.RALNOTEC.Web.ViewModels.ReportBuild
{
    public class PdfPreviewMapper : BaseModelMapper<PdfPreviewViewModel, BrareTra.RALNOTEC.Models.ReportBuild>
    {
        public override void MapToDomain(BrareTra.RALNOTEC.Models.ReportBuild existingDomain, PdfPreviewViewModel model)
        {
            existingDomain.Id = model.ReportRunId;
            // Writes into nested objects, so the build's ReportDefinition, PATaskStatus and PATask
            // must already exist.
            existingDomain.ReportDefinition.Id = model.ReportDefinition.ReportId;
            // A "DateRange" preview action picks ReportBuildDateRange whatever the definition's
            // report type; any other value uses the definition's type.
            existingDomain.PATaskStatus.PATask.PATaskClass = (model.PreviewAction == "DateRange" ? this.CreateDomainFromModel(ReportType.ReportBuildDateRange):this.CreateDomainFromModel(model.ReportDefinition.ReportType));
            existingDomain.PATaskStatus.State = PATaskState.Unknown;
        }

        public override void MapToModel(PdfPreviewViewModel existingModel, BrareTra.RALNOTEC.Models.ReportBuild domainModel)
        {
            existingModel.ReportRunId = domainModel.Id;
            existingModel.ReportDefinition.ReportId = domainModel.ReportDefinition.Id;
            // PreviewAction is not set on the way back.
            existingModel.ReportDefinition.ReportType = domainModel.PATaskStatus.PATask.PATaskClass.AsReportTypeClassDefinition();
        }
    }
}
