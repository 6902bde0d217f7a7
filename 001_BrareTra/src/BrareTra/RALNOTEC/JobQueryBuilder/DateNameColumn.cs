using BrareTra.RALNOTEC.Models;
using System;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    class DateNameColumn : FunctionColumn<TimeZoneInfo>
    {
        PADateName _dateName;
        readonly string _literalMonthFormat;

        public override FunctionColumn<TimeZoneInfo> Define(TimeZoneInfo parameters)
        {
            return null;
        }

        public PADateName DateName
        {
            get
            {
                return default (PADateName);
            }
            set { }
        }

        private string ComputeDayDateName(string name, TimeZoneInfo timeZone)
        {
            return null;
        }

        private string ComputeMonthDateName(string name, TimeZoneInfo timeZone)
        {
            return null;
        }

    }
}
