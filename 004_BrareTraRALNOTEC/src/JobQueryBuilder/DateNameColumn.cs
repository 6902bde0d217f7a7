using System;
using System.Globalization;                                         
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    internal partial class DateNameColumn : FunctionColumn<TimeZoneInfo>
    {
        readonly string _sourceColumn;
        PADateName _dateName;

        /// <summary>
        /// Builds a new column from the current DateName and time zone. The instance this is called
        /// on only supplies the source column and the date part. The result holds the converted
        /// source expression and a quoted current value for the same part.
        /// </summary>
        public override FunctionColumn<TimeZoneInfo> Define(TimeZoneInfo parameters)
        {
            var format = string.Empty;
            string columnFormatExpression;
            // Every case shifts the source by the same DATEADD expression and extracts its part.
            // QuarterOfYear's current value is computed from the month in FormatCurrentValue.
            // Unknown values fall back to day.
            switch (DateName)
            {
                case PADateName.Day:
                    format = "%d";
                    columnFormatExpression = "DATEPART(dd, DATEADD(hh, {1}, {0}))";
                    break;
                case PADateName.Hour:
                    format = "%H";
                    columnFormatExpression = "DATEPART(hh, DATEADD(hh, {1}, {0}))";
                    break;
                case PADateName.Month:
                    format = "%M";
                    columnFormatExpression = "DATEPART(mm, DATEADD(hh, {1}, {0}))";
                    break;
                case PADateName.QuarterOfYear:
                    format = "MM";
                    columnFormatExpression = "DATEPART(qq, DATEADD(hh, {1}, {0}))";
                    break;
                case PADateName.Year:
                    format = "yyyy";
                    columnFormatExpression = "DATEPART(yy, DATEADD(hh, {1}, {0}))";
                    break;
                case PADateName.DayOfWeek:
                    format = "dddd";
                    columnFormatExpression = "DATENAME(dw, DATEADD(hh, {1}, {0}))";
                    break;
                default:
                    format = "%d";
                    columnFormatExpression = "DATEPART(dd, DATEADD(hh, {1}, {0}))";
                    break;
            }
            // The object initializer runs after the constructor, so _functionCall set here
            // replaces whatever the constructor set.
            return new DateNameColumn(FormatSourceColumn(columnFormatExpression, parameters))
            {
                _functionCall = FormatCurrentValue(format, parameters)
            };
        }

        private string FormatSourceColumn(string columnFormatExpression, TimeZoneInfo timeZone)
        {
            // The offset is taken at the current instant, not at each row's time. A null zone
            // means no shift.
            var timeZoneDiff = timeZone == null ? TimeSpan.Zero : timeZone.GetUtcOffset(DateTime.UtcNow);
            // Only the whole hours of the offset go into DATEADD, so minutes are dropped. For
            // +05:30, Hours is 5. The result is converted to VARCHAR(MAX), which fits a part number
            // or a weekday name.
            return PAQueryBuilderHelpers.BuildFunction("CONVERT", "VARCHAR(MAX)", string.Format(columnFormatExpression, _sourceColumn, timeZoneDiff.Hours));
        }

        private string FormatCurrentValue(string format, TimeZoneInfo timeZone)
        {
            // The value comes from the current UTC time shifted by the same whole hours as the source
            // column, in the current culture, and is wrapped in single quotes for use as a SQL literal.
            var now = timeZone == null ? DateTime.UtcNow : DateTime.UtcNow.AddHours(timeZone.GetUtcOffset(DateTime.UtcNow).Hours);
            if (DateName == PADateName.QuarterOfYear)
                return String.Format("\'{0}\'", ((now.Month - 1) / 3) + 1);
            return String.Format("\'{0}\'", PAQueryBuilderHelpers.SafeFormatDate(now, CultureInfo.CurrentCulture.ToString(), format));
        }

        public PADateName DateName
        {
            get
            {
                return _dateName;
            }
            set
            {
                _dateName = value;
                // Setting DateName also resets _functionCall to the current value of that part.
                // DayOfWeek uses UtcNow, while the other parts use local Now.
                switch (_dateName)
                {
                    case PADateName.DayOfWeek:
                        _functionCall = DateTime.UtcNow.ToString("dddd");
                        break;
                    case PADateName.QuarterOfYear:
                        // Months 1 to 3 give quarter 1, and months 10 to 12 give quarter 4. For
                        // example, (11 - 1) / 3 + 1 = 4.
                        _functionCall = (((DateTime.Now.Month - 1) / 3) + 1).ToString();
                        break;
                    case PADateName.Day:
                        _functionCall = DateTime.Now.Day.ToString();
                        break;
                    case PADateName.Hour:
                        _functionCall = DateTime.Now.Hour.ToString();
                        break;
                    case PADateName.Month:
                        _functionCall = DateTime.Now.Month.ToString();
                        break;
                    case PADateName.Year:
                        _functionCall = DateTime.Now.Year.ToString();
                        break;
                    default:
                        _functionCall = DateTime.Now.Day.ToString();
                        break;
                }
                // Wrapped in single quotes so the value can be compared as a SQL string literal.
                _functionCall = String.Format("\'{0}\'", _functionCall);
            }
        }
    }
}
