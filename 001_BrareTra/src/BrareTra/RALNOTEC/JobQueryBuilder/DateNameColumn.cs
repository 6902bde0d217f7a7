/*
 * Wraps a SQL expression over the job table as a String-typed function column parameterized by a
 * TimeZoneInfo; ColumnDefinitions uses it for the day-printed and month-printed columns.
 */
using BrareTra.RALNOTEC.Models;
using System;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    class DateNameColumn : FunctionColumn<TimeZoneInfo>
    {
        PADateName _dateName;
        readonly string _literalMonthFormat;

        /// <summary>
        /// A date name of the job table computed by the given SQL expression.
        /// </summary>
        public DateNameColumn(string queryKey)
        {
            // Only the table, key and type are set here, so the priority and attributes keep
            // whatever values the base types give them.
            Table = TableDefinitions.JobTable;
            QueryKey = queryKey;
            ColumnType = Models.Enums.PAColumnType.String;
        }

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
