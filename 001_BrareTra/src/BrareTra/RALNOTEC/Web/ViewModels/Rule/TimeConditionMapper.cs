/*
 * Maps a date and time range condition. It converts between the view model's formatted strings and
 * nullable DateTime values and the domain's TimeSpan times of day and date-only values. The
 * DateTimePreference passed to the constructor sets the short formats used in the IsInRange
 * display template and in the strings written back to the model. Times are read from the view
 * model only when both text and format are present, and are written to it only for IsInRange
 * conditions.
 */
using System;
using BrareTra.RALNOTEC.Globalization;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class TimeConditionMapper : CustomRuleConditionMapper<RuleConditionTime>
    {
        /// <summary>
        /// This preference is used twice: to patch the display template in the constructor and to
        /// format values in MapToModel.
        /// </summary>
        private readonly DateTimePreference _dateTimePreference;

        public TimeConditionMapper(DateTimePreference dateTimePreference)
        {
            _dateTimePreference = dateTimePreference;
            // The range template's placeholder date and time patterns are replaced with the
            // user's preferred short formats. Each mapper instance therefore holds
            // preference-specific display text.
            ConditionDisplayText[RuleOperatorType.IsInRange]
                .DisplayText = ConditionDisplayText[RuleOperatorType.IsInRange].DisplayText.Replace("D/d", _dateTimePreference.ShortDateFormat);
            ConditionDisplayText[RuleOperatorType.IsInRange]
                .DisplayText = ConditionDisplayText[RuleOperatorType.IsInRange].DisplayText.Replace("h:mm tt", _dateTimePreference.ShortTimeFormat);
        }

        public override void MapToDomain(RuleConditionTime existingDomain, RuleConditionViewModel model)
        {
            base.MapToDomain(existingDomain, model);
            // A blank field leaves the domain's existing value as it was. When text and format are
            // set, TimeFromDateTime must have a value, because .Value is read without a check.
            // Only the time of day is kept; for example, 14:30 on any day is stored as 14:30:00.
            if (!string.IsNullOrEmpty(model.TimeFrom) && !string.IsNullOrEmpty(model.TimeFromFormat))
                existingDomain.TimeFrom = model.TimeFromDateTime.Value.TimeOfDay;
            if (!string.IsNullOrEmpty(model.TimeTo) && !string.IsNullOrEmpty(model.TimeToFormat))
                existingDomain.TimeTo = model.TimeToDateTime.Value.TimeOfDay;
            // Dates need no format string, and only the date part is kept, so any time of day in
            // the parsed value is dropped.
            if(!string.IsNullOrEmpty(model.DateFrom))
                existingDomain.DateFrom = model.DateFromDateTime.Value.Date;
            if (!string.IsNullOrEmpty(model.DateTo))
                existingDomain.DateTo = model.DateToDateTime.Value.Date;
        }

        public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionTime domainModel)
        {
            base.MapToModel(existingModel, domainModel);
            // Times are only shown for range conditions, while dates are shown for any operator.
            if(domainModel.TimeFrom.HasValue && domainModel.OperatorType == RuleOperatorType.IsInRange)
                existingModel.TimeFromDateTime = new DateTime(0).Add(domainModel.TimeFrom.Value);
            if (domainModel.TimeTo.HasValue && domainModel.OperatorType == RuleOperatorType.IsInRange)
                existingModel.TimeToDateTime = new DateTime(0).Add(domainModel.TimeTo.Value);
            if (domainModel.DateFrom.HasValue)
                existingModel.DateFromDateTime = domainModel.DateFrom.Value;
            if (domainModel.DateTo.HasValue)
                existingModel.DateToDateTime = domainModel.DateTo.Value;
            // Each display string is built from the matching DateTime field in the user's short
            // format, or set to null when that field has no value.
            existingModel.TimeFrom = existingModel.TimeFromDateTime.HasValue ? _dateTimePreference.FormatTime(existingModel.TimeFromDateTime.Value, PADateTimeFormatOption.Short) : null;
            existingModel.TimeTo = existingModel.TimeToDateTime.HasValue ? _dateTimePreference.FormatTime(existingModel.TimeToDateTime.Value, PADateTimeFormatOption.Short) : null;
            existingModel.DateFrom = existingModel.DateFromDateTime.HasValue ? _dateTimePreference.FormatDate(existingModel.DateFromDateTime.Value, PADateTimeFormatOption.Short) : null;
            existingModel.DateTo = existingModel.DateToDateTime.HasValue ? _dateTimePreference.FormatDate(existingModel.DateToDateTime.Value, PADateTimeFormatOption.Short) : null;
        }

    }
}
