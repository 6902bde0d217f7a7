using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    /// <summary>
    /// Parameter date range mapper.
    /// </summary>
    public class ParameterDateRangeMapper : BaseParameterMapper<ParameterDateRangeViewModel, ParameterDateRange>
    {
        private readonly DateTimePreference _dateTimePreference;

        /// <summary>
        /// Initializes a new instance of ParameterDateRangeMapper class.
        /// </summary>
        /// <param name="dateTimePreference">User date / time preference.</param>
        public ParameterDateRangeMapper(DateTimePreference dateTimePreference)
        {
            _dateTimePreference = dateTimePreference;
        }

        /// <summary>
        /// Map to existing domain model.
        /// </summary>
        /// <param name="existingDomain">Existng domain model.</param>
        /// <param name="model">ViewModel.</param>
        public override void MapToDomain(ParameterDateRange existingDomain, ParameterDateRangeViewModel model)
        {
            // Custom and predefined ranges currently copy the same three values; the cases are
            // kept apart so either branch can change alone.
            switch (model.DateRangeType)
            {
                // Custom date range.
                case PADateRangeType.DateRange:
                case PADateRangeType.MonthRange:
                case PADateRangeType.QuarterRange:
                case PADateRangeType.WeekRange:
                    existingDomain.DateRangeType = model.DateRangeType;
                    // Start and end are taken as the view model's UTC values, which the domain
                    // stores in StartDateTime and EndDateTime.
                    existingDomain.StartDateTime = model.StartDateTimeUtc;
                    existingDomain.EndDateTime = model.EndDateTimeUtc;
                    break;

                // Predefined range.
                default:
                    existingDomain.DateRangeType = model.DateRangeType;
                    existingDomain.StartDateTime = model.StartDateTimeUtc;
                    existingDomain.EndDateTime = model.EndDateTimeUtc;
                    break;
            }
        }

        /// <summary>
        /// Map domain to existing model.
        /// </summary>
        /// <param name="existingModel">Existing ViewModel.</param>
        /// <param name="domainModel">Domain model.</param>
        public override void MapToModel(ParameterDateRangeViewModel existingModel, ParameterDateRange domainModel)
        {
            existingModel.DateRangeType = domainModel.DateRangeType;
            // Reading uses the domain's UTC properties, while writing sets StartDateTime and
            // EndDateTime, so the two directions go through different members.
            existingModel.StartDateTimeUtc = domainModel.StartDateTimeUtc;
            existingModel.EndDateTimeUtc = domainModel.EndDateTimeUtc;
        }
    }
}
