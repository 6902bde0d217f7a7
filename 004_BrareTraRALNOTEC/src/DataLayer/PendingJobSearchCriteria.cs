/*
 * Pending-job filter values with public setters and no logic; the four id fields are plain ints,
 * so any id left unset reads as zero.
 */
using System;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class PendingJobSearchCriteria
    {
        public int UserId { get; set; }
        public int DeviceId { get; set; }
        public int UserGroupId { get; set; }
        public int DeviceGroupId { get; set; }
        public PADateRangeType DateRange { get; set; }
        public TimeZoneInfo DateRangeTimeZone { get; set; }
        public DateTime FromUtcDate { get; set; }
        /// <summary>
        /// Neither this setter nor FromUtcDate's checks that From precedes To.
        /// </summary>
        public DateTime ToUtcDate { get; set; }
    }
}
