/*
 * Pairs the running index view model with task status search criteria under the shared mapper
 * base. Both mapping methods have empty bodies, so calling either changes nothing.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
    using BrareTra.RALNOTEC.Common;
    using BrareTra.RALNOTEC.DataLayer;

    public class RunningSearchCriteriaMapper : BaseModelMapper<RunningIndexViewModel, TaskStatusSearchCriteria>
    {
        public override void MapToDomain(TaskStatusSearchCriteria existingDomain, RunningIndexViewModel model)
        {
        }

        public override void MapToModel(RunningIndexViewModel existingModel, TaskStatusSearchCriteria domainModel)
        {
        }
    }
}
