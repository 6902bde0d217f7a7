/*
 * Job-event filter values with public setters and no logic; UserId and EventType are nullable,
 * while the date fields start at DateTime.MinValue.
 */
using BrareTra.RALNOTEC.Models;
using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class JobEventSearchCriteria
    {
        public int? UserId { get; set; }
        public String SelectedUsername { get; set; }
        public PAJobEventType? EventType { get; set; }
        public PADateRangeType DateRange { get; set; }
        public TimeZoneInfo DateRangeTimeZone { get; set; }
        public DateTime FromUtcDate { get; set; }
        public DateTime ToUtcDate { get; set; }
    }
}
