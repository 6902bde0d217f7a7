/*
 * Maps the simple container form to and from CannedReportContainer by running the shared
 * EditContainerMapper steps.
 */
using BrareTra.RALNOTEC.Common;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.CannedReport
{
    /// <summary>
    /// The container form's shared fields (EditContainerMapper); a simple container is never composite.
    /// </summary>
    public class CreateSimpleContainerMapper : EditContainerMapper<CreateSimpleContainerViewModel>
    {
        public override void MapToDomain(Models.CannedReportContainer existingDomain, CreateSimpleContainerViewModel model)
        {
            base.MapToDomain(existingDomain, model);
            // Set after the base call, so it replaces any IsComposite value the base step may
            // leave.
            existingDomain.IsComposite = false;
        }

        public override void MapToModel(CreateSimpleContainerViewModel existingModel, Models.CannedReportContainer domainModel)
        {
            // Adds nothing to the base mapping.
            base.MapToModel(existingModel, domainModel);
        }
    }
}
