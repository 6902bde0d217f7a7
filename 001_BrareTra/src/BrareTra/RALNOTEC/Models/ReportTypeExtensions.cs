namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Contains the mapping logic between ReportType and it's associate PATaskClass
    /// </summary>
    public static class ReportTypeExtensions
    {
        /// <summary>
        /// Extension method to convert a ReportType to a scheduled TaskClass
        /// </summary>
        /// <param name="reportType"></param>
        /// <returns></returns>
        public static PATaskClass ToScheduledTaskClass(this ReportType reportType)
        {
            // Each scheduled mapping must have a matching entry in ToBuildTaskClass and
            // ToReportType so the three conversions agree.
            switch (reportType)
            {
                case ReportType.DetailedJobSummary:
                    return PATaskClass.ReportScheduledDetailedJobSummary;
                case ReportType.UserSummaryReport:
                    return PATaskClass.ReportScheduledUserSummary;
                case ReportType.GroupSummaryReport:
                    return PATaskClass.ReportScheduledGroupSummary;
                case ReportType.UsGovernmentCompliance:
                    return PATaskClass.ReportScheduledUsGovernmentCompliance;
            }
            // Any report type not listed falls back to the detailed job summary, so a new type
            // added without a case here schedules the wrong report with no error.
            return PATaskClass.ReportScheduledDetailedJobSummary;
        }

        /// <summary>
        /// Extension method to convert a ReportType to a build TaskClass
        /// </summary>
        /// <param name="reportType"></param>
        /// <returns></returns>
        public static PATaskClass ToBuildTaskClass(this ReportType reportType)
        {
            switch (reportType)
            {
                case ReportType.DetailedJobSummary:
                    return PATaskClass.ReportBuildDetailedJobSummary;
                case ReportType.UserSummaryReport:
                    return PATaskClass.ReportBuildUserSummary;
                case ReportType.GroupSummaryReport:
                    return PATaskClass.ReportBuildGroupSummary;
                case ReportType.UsGovernmentCompliance:
                    return PATaskClass.ReportBuildUsGovernmentCompliance;
            }
            // Any unlisted type falls back to building the detailed job summary, in the same way
            // as the scheduled mapping.
            return PATaskClass.ReportBuildDetailedJobSummary;
        }

        /// <summary>
        /// Extension method to convert a scheduled/built TaskClass to it's associated reportType
        /// </summary>
        /// <param name="taskClass"></param>
        /// <returns></returns>
        public static ReportType ToReportType(this PATaskClass taskClass)
        {
            // Both the build and the scheduled task class map back to the same report type, so the
            // original kind of task cannot be recovered from the result.
            switch (taskClass)
            {
                case PATaskClass.ReportBuildDetailedJobSummary:
                case PATaskClass.ReportScheduledDetailedJobSummary:
                    return ReportType.DetailedJobSummary;
                case PATaskClass.ReportBuildUserSummary:
                case PATaskClass.ReportScheduledUserSummary:
                    return ReportType.UserSummaryReport;
                case PATaskClass.ReportBuildGroupSummary:
                case PATaskClass.ReportScheduledGroupSummary:
                    return ReportType.GroupSummaryReport;
                case PATaskClass.ReportBuildUsGovernmentCompliance:
                case PATaskClass.ReportScheduledUsGovernmentCompliance:
                    return ReportType.UsGovernmentCompliance;
            }
            // Task classes that are not reports also map to the detailed job summary, so the
            // result does not show whether the input was a report task at all.
            return ReportType.DetailedJobSummary;
        }
    }
}
