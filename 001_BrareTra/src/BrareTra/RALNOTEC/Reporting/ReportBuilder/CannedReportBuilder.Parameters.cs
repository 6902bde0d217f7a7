using System;
using System.Collections.Generic;
using System.Data;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting.ReportBuilder
{
    /// <summary>
    /// The steps that turn a canned report's parameter values into its stored procedure's
    /// parameters: a step that takes a parameter adds it and answers a result, the others pass it on.
    /// </summary>
    public partial class CannedReportBuilder
    {
        /// <summary>A table of values (e.g. the jobs a report is on) is passed as it is.</summary>
        private ValidateResult UpdateDataTableParameters(Dictionary<string, object> parameters, KeyValuePair<string, object> parameter)
        {
            if (!(parameter.Value is DataTable)) return null;
            parameters[parameter.Key] = parameter.Value;
            return new ValidateResult { IsValid = true };
        }

        /// <summary>
        /// A value that is no date (a group's or user's id, a number, a text) is passed here, and the
        /// result is not valid so that the date steps skip it; a date gives a valid result.
        /// </summary>
        private ValidateResult UpdateGroupParameters(Dictionary<string, object> parameters, KeyValuePair<string, object> parameter)
        {
            if (parameter.Value is DateTime) return new ValidateResult { IsValid = true };
            parameters[parameter.Key] = parameter.Value ?? DBNull.Value;
            return new ValidateResult { IsValid = false, Message = "Not a date" };
        }

        /// <summary>A single date (not a range's start or end) is passed as it is.</summary>
        private ValidateResult UpdateDateParameters(Dictionary<string, object> parameters, KeyValuePair<string, object> parameter)
        {
            if (IsRangeBound(parameter.Key)) return null;
            parameters[parameter.Key] = parameter.Value;
            return new ValidateResult { IsValid = true };
        }

        /// <summary>A range's start is passed from the start of its day, its end to the end of its day.</summary>
        private ValidateResult UpdateDateRangeParameters(Dictionary<string, object> parameters, KeyValuePair<string, object> parameter)
        {
            if (!IsRangeBound(parameter.Key)) return null;
            var date = ((DateTime)parameter.Value).Date;
            parameters[parameter.Key] = parameter.Key.EndsWith("End", StringComparison.OrdinalIgnoreCase) ? date.AddDays(1).AddTicks(-1) : date;
            return new ValidateResult { IsValid = true };
        }

        private static bool IsRangeBound(string key)
        {
            return key.EndsWith("Start", StringComparison.OrdinalIgnoreCase) || key.EndsWith("End", StringComparison.OrdinalIgnoreCase);
        }
    }
}
