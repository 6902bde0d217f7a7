/*
 * A report parameter holding one DateTime value, with shared start and end date keys, and it
 * reports that it has an editor. Its parameter-list generation, cloning and validation each return
 * null.
 */
using System;
using System.Collections.Generic;
using BrareTra.Common.Providers;
using BrareTra.RALNOTEC.ExtensionMethods;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting
{
    public class DateTimeReportParameter : ReportParameter
    {
        #region Fields and Properties

        /// <summary>
        /// Fixed key names, usable by any parameter that shares a start or end date.
        /// </summary>
        public const string SharedEndDateKey = "EndDate";
        public const string SharedStartDateKey = "StartDate";

        public DateTime Value { get; set; }

        public override bool HasEditor => true;

        #endregion

     

        public override List<KeyValuePair<string, object>> GenerateParameterList()
        { return null; }

        public override ReportParameter Clone()
        {
            return null;
        }

        public override ValidateResult Validate()
        {
            return null;
        }

    }
}
