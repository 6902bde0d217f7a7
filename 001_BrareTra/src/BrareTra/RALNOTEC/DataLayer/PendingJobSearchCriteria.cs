using System;
using AutoMapper;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Used to perform pending job searches
    /// </summary>
    public class PendingJobSearchCriteria
    {

        /// <summary>
        /// Same Properties exists in "PendingJobEntityViewSearchCriteria". If you make changes here, please sync among them.
        /// </summary>

        public int UserId { get; set; }
        /// <summary>
        /// Like UserId, these ids are plain ints with no nullable form, so an unset value reads as
        /// zero rather than null.
        /// </summary>
        public int DeviceId { get; set; }
        public int UserGroupId { get; set; }
        public int DeviceGroupId { get; set; }
        public PADateRangeType DateRange { get; set; }
        public TimeZoneInfo DateRangeTimeZone { get; set; }
        /// <summary>
        /// These are DateTime values, so when unset they hold DateTime.MinValue rather than null.
        /// </summary>
        public DateTime FromUtcDate { get; set; }
        public DateTime ToUtcDate { get; set; }
      
    }
}
