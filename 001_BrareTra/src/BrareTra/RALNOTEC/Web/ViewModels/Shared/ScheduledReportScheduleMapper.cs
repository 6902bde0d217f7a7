/*
 * Maps the schedule part of a scheduled report view model to and from a PATaskSchedule. Both
 * overrides only delegate to the base schedule mapper, so every schedule field handled here comes
 * from BaseScheduleMapper with the view model type fixed to ScheduledReportViewModel.
 */
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Reporting.Queries;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public class ScheduledReportScheduleMapper : BaseScheduleMapper<ScheduledReportViewModel>
    {
        #region Public Methods

        #endregion

        #region Public Overrides

        public override void MapToDomain(PATaskSchedule existingDomain, ScheduledReportViewModel model)
        {
            base.MapToDomain(existingDomain, model);
        }

        public override void MapToModel(ScheduledReportViewModel existingModel, PATaskSchedule domainModel)
        {
            base.MapToModel(existingModel, domainModel);
        }

        #endregion
    }
}
