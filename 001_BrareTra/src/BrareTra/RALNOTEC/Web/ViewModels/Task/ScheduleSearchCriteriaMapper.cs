/*
 * Pairs the schedule index view model with scheduled task search criteria under the shared mapper
 * base. Both mapping methods have empty bodies, so calling either changes nothing.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
    using BrareTra.RALNOTEC.Common;
    using BrareTra.RALNOTEC.DataLayer;

    public class ScheduleSearchCriteriaMapper : BaseModelMapper<ScheduleIndexViewModel, TaskScheduledSearchCriteria>
    {
        public override void MapToDomain(TaskScheduledSearchCriteria existingDomain, ScheduleIndexViewModel model)
        {
        }

        public override void MapToModel(ScheduleIndexViewModel existingModel, TaskScheduledSearchCriteria domainModel)
        {
        }
    }
}
