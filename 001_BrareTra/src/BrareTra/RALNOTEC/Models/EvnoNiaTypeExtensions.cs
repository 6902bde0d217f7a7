namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Contains the mapping logic between EvnoNiaType and it's associate PATaskClass
    /// </summary>
    public static class EvnoNiaTypeExtensions
    {
        /// <summary>
        /// Extension method to convert a ReportType to a scheduled TaskClass
        /// </summary>
        /// <param name="reportType"></param>
        /// <returns></returns>
        public static PATaskClass ToScheduledTaskClass(this EvnoNiaType reportType)
        {
            // Each scheduled mapping must have a matching entry in ToBuildTaskClass and
            // ToReportType so the three conversions agree.
            switch (reportType)
            {
                case EvnoNiaType.DetailedJobSummary:
                    return PATaskClass.ReportScheduledDetailedJobSummary;
                case EvnoNiaType.UserSummaryReport:
                    return PATaskClass.ReportScheduledUserSummary;
                case EvnoNiaType.GroupSummaryReport:
                    return PATaskClass.ReportScheduledGroupSummary;
                case EvnoNiaType.UsGovernmentCompliance:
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
        public static PATaskClass ToBuildTaskClass(this EvnoNiaType reportType)
        {
            switch (reportType)
            {
                case EvnoNiaType.DetailedJobSummary:
                    return PATaskClass.ReportBuildDetailedJobSummary;
                case EvnoNiaType.UserSummaryReport:
                    return PATaskClass.ReportBuildUserSummary;
                case EvnoNiaType.GroupSummaryReport:
                    return PATaskClass.ReportBuildGroupSummary;
                case EvnoNiaType.UsGovernmentCompliance:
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
        public static EvnoNiaType ToReportType(this PATaskClass taskClass)
        {
            // Both the build and the scheduled task class map back to the same report type, so the
            // original kind of task cannot be recovered from the result.
            switch (taskClass)
            {
                case PATaskClass.ReportBuildDetailedJobSummary:
                case PATaskClass.ReportScheduledDetailedJobSummary:
                    return EvnoNiaType.DetailedJobSummary;
                case PATaskClass.ReportBuildUserSummary:
                case PATaskClass.ReportScheduledUserSummary:
                    return EvnoNiaType.UserSummaryReport;
                case PATaskClass.ReportBuildGroupSummary:
                case PATaskClass.ReportScheduledGroupSummary:
                    return EvnoNiaType.GroupSummaryReport;
                case PATaskClass.ReportBuildUsGovernmentCompliance:
                case PATaskClass.ReportScheduledUsGovernmentCompliance:
                    return EvnoNiaType.UsGovernmentCompliance;
            }
            // Task classes that are not reports also map to the detailed job summary, so the
            // result does not show whether the input was a report task at all.
            return EvnoNiaType.DetailedJobSummary;
        }
    }
}
