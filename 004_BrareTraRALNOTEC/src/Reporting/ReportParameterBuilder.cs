/*
 * Build takes report parameters and a date-time preference and yields a string-keyed dictionary,
 * but as written it returns null for any input.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting
{
    public static class ReportParameterBuilder
    {
        #region Methods

        public static Dictionary<string, object> Build(List<ReportParameter> parameters, DateTimePreference preference) => null;

        #endregion
    }
}
