using BrareTra.RALNOTEC.Common;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.CannedReport
{
    /// <summary>
    /// Both directions are empty, so mapping a simple container changes neither object.
    /// </summary>
    public class CreateSimpleContainerMapper : BaseModelMapper<CreateSimpleContainerViewModel, BrareTra.RALNOTEC.Models.CannedReportContainer>
    {
        public override void MapToDomain(Models.CannedReportContainer existingDomain, CreateSimpleContainerViewModel model)
        {
        }

        public override void MapToModel(CreateSimpleContainerViewModel existingModel, Models.CannedReportContainer domainModel)
        {
        }
    }
}
