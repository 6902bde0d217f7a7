using BrareTra.RALNOTEC.CopyAuditModels;

namespace BrareTra.RALNOTEC.Web.Code.Extensions
{
    /// <summary>
    /// What the copy audit screens ask of an activity type.
    /// </summary>
    public static class ActivityTypesExtensions
    {
        /// <summary>
        /// A manual scan or fax activity (the activity list shows these as "Configure" while no
        /// authentication is set).
        /// </summary>
        public static bool IsScanOrFax(this ActivityTypes activityType)
        {
            return activityType == ActivityTypes.ManualScan || activityType == ActivityTypes.ManualFax;
        }
    }
}
