/*
 * Converts between a canned report container and one row of a container list; in both directions
 * only the title (as Name), the creator id and the container id are copied.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.CannedReport
{
    public class ContainerListItemViewModel 
    {
        public string Name { get; set; }
        public int? CreatorId { get; set; }
        public string CreatorName { get; set; }
        public int ContainerId { get; set; }
        /// <summary>
        /// Neither mapper direction sets this, IsComposite or ParentIdValue, so a mapped row keeps
        /// its defaults unless a caller sets them.
        /// </summary>
        public bool MustReviewBeforeRun { get; set; } = true;
        public bool IsComposite { get; set; } = true;
        // The container list's names of the container's id and of the container it is part of.
        public int? IdValue { get { return ContainerId; } }
        public int? ParentIdValue { get; set; }
    }
    public class ContainerListItemMapper : BaseAbstractDomainModelMapper<ContainerListItemViewModel,CannedReportContainer>
    {
        public override void MapToDomain(CannedReportContainer existingDomain, ContainerListItemViewModel model)
        {
            existingDomain.Title = model.Name;
            // A null creator id is stored as 0, so mapping that container back gives a row with
            // CreatorId 0, not null.
            existingDomain.CreatorId = model.CreatorId ?? 0;
            existingDomain.Id = model.ContainerId;
        }

        public override void MapToModel(ContainerListItemViewModel existingModel, CannedReportContainer domainModel)
        {
            existingModel.Name = domainModel.Title;
            existingModel.CreatorId = domainModel.CreatorId;
            existingModel.ContainerId = domainModel.Id;
        }
    }
}
