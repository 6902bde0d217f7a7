/*
 * Report parameter describing a date range either by a RangeType or by custom start and end dates.
 * GenerateParameterList hands these to ReportingUtilities.GetDateRange, which turns them into
 * concrete start and end values for a time zone, and sends them as two pairs keyed by Name with
 * the _start and _end suffixes. The parameterless overload uses the machine's local time zone.
 */
using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting
{
    public class ParameterDateRange : ReportParameter
    {
        public DateTime CustomRangeStart { get; set; }
        public DateTime CustomRangeEnd { get; set; }
        public PADateRangeType RangeType { get; set; }

        public const string StartRangeKeyFormat = "{0}_start";
        public const string EndRangeKeyFormat = "{0}_end";
        public const string SharedDateRangeKey = "DateRange";

        public override ReportParameter Clone()
        {
            var theClone = new ParameterDateRange();
            theClone.DefinitionGroupId = this.DefinitionGroupId;
            theClone.CustomRangeStart = this.CustomRangeStart;
            theClone.CustomRangeEnd = this.CustomRangeEnd;
            theClone.RangeType = this.RangeType;
            theClone.Order = this.Order;
            theClone.Prompt = this.Prompt;
            theClone.ReportId = this.ReportId;
            theClone.Type = this.Type;
            return theClone;
        }

        public override List<KeyValuePair<string, object>> GenerateParameterList()
        {
            return GenerateParameterList(TimeZoneInfo.Local);
        }

        /// <summary>
        /// For example, Name "Period" yields the keys "Period_start" and "Period_end"; the returned
        /// pair's Key goes under the start key and its Value under the end key, added in that
        /// order.
        /// </summary>
        public List<KeyValuePair<string, object>> GenerateParameterList(TimeZoneInfo timeZone)
        {
            var list = new List<KeyValuePair<string, object>>();

            string start = string.Format(StartRangeKeyFormat, Name);
            string end = string.Format(EndRangeKeyFormat, Name);

            var rs = ReportingUtilities.GetDateRange(RangeType, CustomRangeStart, CustomRangeEnd,
                timeZone);

            list.Add(new KeyValuePair<string, object>(start, rs.Key));
            list.Add(new KeyValuePair<string, object>(end, rs.Value));

            return list;
        }

        public override ValidateResult Validate()
        {
			return new ValidateResult();
        }
	}
}
