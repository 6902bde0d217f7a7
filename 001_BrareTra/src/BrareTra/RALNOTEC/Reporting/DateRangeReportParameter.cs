/*
 * A report parameter for a date range, with a range type and custom start and end dates. Its
 * Clone, Validate and both GenerateParameterList overloads return null.
 */
using System;
using System.Collections.Generic;
using BrareTra.Common.Providers;
using BrareTra.RALNOTEC.ExtensionMethods;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting
{
    public class DateRangeReportParameter : ReportParameter
    {
        #region Fields and Properties

        /// <summary>
        /// Each format takes the parameter key; for a key of "Period", they give "Period_start" and
        /// "Period_end".
        /// </summary>
        public const string StartRangeKeyFormat = "{0}_start";
        public const string EndRangeKeyFormat = "{0}_end";
        public const string SharedDateRangeKey = "DateRange";

        //Start day and end day of a custom date range
        public DateTime CustomRangeEnd { get; set; }
        public DateTime CustomRangeStart { get; set; }

        public PADateRangeType RangeType { get; set; }

        #endregion



        public override ReportParameter Clone()
        {
            return null;
        }

        public override List<KeyValuePair<string, object>> GenerateParameterList()
        { return null; }

        /// <summary>
        /// The time-zone overload also returns null and does not use timeZone.
        /// </summary>
        public List<KeyValuePair<string, object>> GenerateParameterList(TimeZoneInfo timeZone)
        {
            return null;
        }



        public override ValidateResult Validate()
        {
            return null;
        }
    }
}
