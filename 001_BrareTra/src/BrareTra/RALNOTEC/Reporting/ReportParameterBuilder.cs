/*
 * Turns a list of report parameters into a name-to-value dictionary after applying a date/time
 * preference to each one. Build flattens the per-parameter lists from ExpandParameter into a
 * single dictionary. An empty list gives an empty dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using BrareTra.RALNOTEC.Extensions;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.Reporting
{
    public static class ReportParameterBuilder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, object> Build(List<ReportParameter> parameters,
            DateTimePreference preference)
        {
            // ToDictionary throws ArgumentException when two parameters share a name, and
            // ArgumentNullException when a name is null.
            return parameters
                .SelectMany(p => ExpandParameter(p, preference))
                .ToDictionary(q => q.Key, q => q.Value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<KeyValuePair<string, object>> ExpandParameter(ReportParameter parameter,
            DateTimePreference preference)
        {
            var result = new List<KeyValuePair<string, object>>();
            // The preference is applied to the parameter with a null second argument. The pair
            // added below takes both its name and its value from the result.
            var localized = parameter.WithDateTimePreference(preference, null);
            result.Add(new KeyValuePair<string, object>(localized.Name, localized.Value));
            return result;
        }
    }
}
