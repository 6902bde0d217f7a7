/*
 * Pairs dashboard component view models with domain components; both mapping overrides have empty
 * bodies, so neither object changes when mapped.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Dashboard
{
    public class DashboardComponentMapper : BaseModelMapper<DashboardComponentViewModel, DashboardComponent>
    {
        public override void MapToDomain(DashboardComponent existingDomain, DashboardComponentViewModel model)
        {
        }

        public override void MapToModel(DashboardComponentViewModel existingModel, DashboardComponent domainModel)
        {
        }
    }
}
