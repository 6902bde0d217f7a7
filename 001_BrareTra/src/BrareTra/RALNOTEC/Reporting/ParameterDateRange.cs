using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using Telerik.Reporting;
using ReportParameter = BrareTra.RALNOTEC.Models.ReportParameter;
using NLog;

namespace BrareTra.RALNOTEC.Reporting
{
    public partial class ParameterDateRange : ReportParameter
    {
        private DateTime _originalStart;
        private DateTime _originalEnd;
        private PADateRangeType _rangeType;

        /// <summary>
        /// Key for Start Date range parameter; this is linked to the master StartDate field on the model to allow recreating the original start date on request
        /// </summary>
        public const string StartRangeKeyFormat = "{0}_start";
        /// <summary>
        /// Key for End Date range parameter; this is linked to the master EndDate field on the model to allow recreating the original end date on request
        /// </summary>
        public const string EndRangeKeyFormat = "{0}_end";
        /// <summary>
        /// Key for a wrapper type that the Dashboard uses to reload existing parameters
        /// </summary>
        public const string SharedDateRangeKey = "DateRange";

        /// <summary>
        /// These hold the range bounds used when RangeType is custom, and are the inputs passed to
        /// ParseDateRange.
        /// </summary>
        public DateTime CustomRangeEnd { get { return _originalEnd; } set { _originalEnd = value; } }
        public DateTime CustomRangeStart { get { return _originalStart; } set { _originalStart = value; } }
        public PADateRangeType RangeType { get { return _rangeType; } set { _rangeType = value; } }

        #region Overrides of ReportParameter
        /// <summary>
        /// Duplicates the current Date parameter
        /// </summary>
        /// <returns>A new instance of <see cref="ParameterDateRange"/> containing copies of the key details</returns>
        public override ReportParameter Clone()
        {
            // The range type and custom bounds are copied; LinkedKeys keeps the same reference.
            var ret = new ParameterDateRange
            {
                IsVisible = this.IsVisible,
                AutoDefaults = this.AutoDefaults,
                AreAutoDefaultsChosen = this.AreAutoDefaultsChosen,
                AvailableValues = this.AvailableValues,
                Name = this.Name,
                Title = this.Title,
                Type = this.Type,
                _rangeType = this.RangeType,
                _originalStart = this.CustomRangeStart,
                _originalEnd = this.CustomRangeEnd,
                LinkedKeys = this.LinkedKeys //Intentionally linked here
            };

            return ret;
        }
        #endregion

        public override List<KeyValuePair<string, object>> GenerateParameterList()
        {
            // Uses the server's local zone; pass a zone explicitly when the report should reflect
            // the user's zone.
            return GenerateParameterList(TimeZoneInfo.Local);
        }

        public List<KeyValuePair<string, object>> GenerateParameterList(TimeZoneInfo timeZone)
        {
            List<KeyValuePair<string, object>> ret = new List<KeyValuePair<string, object>>();
            //Give us a back-reference to this guy
            var dateRangeRef = new ParameterDateRange
            {
                _originalEnd = convertToTimeZone(this.CustomRangeEnd, timeZone),
                _originalStart = convertToTimeZone(this.CustomRangeStart, timeZone),
                AvailableValues = this.AvailableValues,
                IsVisible = this.IsVisible,
                AreAutoDefaultsChosen = this.AreAutoDefaultsChosen,
                AutoDefaults = this.AutoDefaults,
                _rangeType = this.RangeType,
                ParameterSets = this.ParameterSets,
                Name = this.Name,
                Title = this.Title,
                Type = this.Type,
                LinkedKeys = this.LinkedKeys
            };

            // Produces three pairs: the range object under its own name, then Name_start and
            // Name_end, e.g. "DateRange", "DateRange_start", "DateRange_end".
            ret.Add(new KeyValuePair<string, object>(this.Name, dateRangeRef));

            //Parse the date range from a CrystalRange into actual year, month, day, hour, minute, second
            var dateRangeValues = this.RangeType.ParseDateRange(convertToTimeZone(this.CustomRangeStart, timeZone), convertToTimeZone(this.CustomRangeEnd, timeZone));

            //Add the final Start and End date parameters
            ret.Add(new KeyValuePair<string, object>(string.Format("{0}_start", this.Name), dateRangeValues.startDate));
            // These suffixes must match StartRangeKeyFormat and EndRangeKeyFormat.
            ret.Add(new KeyValuePair<string, object>(string.Format("{0}_end", this.Name), dateRangeValues.endDate));

            return ret;
        }

        public override ValidateResult Validate()
        {
            ValidateResult ret = new ValidateResult();

            // Only custom ranges need explicit bounds; named ranges are resolved from the range
            // type alone.
            if (this.RangeType == PADateRangeType.custom)
            {
                if (this.CustomRangeStart == DateTime.MinValue)
                {
                    ret.State = PAMessageState.Failed;
                    ret.ValidationMessages.Add(new ValidationItem
                    {
                        Key = this.Name,
                        Value = "An Invalid 'Start' Date was chosen for this custom range"
                    });
                }
                // Both bounds are checked separately so that both messages can be reported at
                // once.
                if (this.CustomRangeEnd == DateTime.MinValue)
                {
                    ret.State = PAMessageState.Failed;
                    ret.ValidationMessages.Add(new ValidationItem
                    {
                        Key = this.Name,
                        Value = "An Invalid 'End' Date was chosen for this custom range"
                    });
                }
            }
            return ret;
        }
    }
}
