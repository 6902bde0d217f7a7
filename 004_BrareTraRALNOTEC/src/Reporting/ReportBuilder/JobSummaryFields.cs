namespace BrareTra.RALNOTEC.Reporting.Templates.Helpers
{
    /// <summary>The names of a job summary cell's heading and value text boxes.</summary>
    public static class JobSummaryTemplateField
    {
        public const string LabelName = "jobSummaryLabel";
        public const string DetailName = "jobSummaryDetail";
    }
}

namespace BrareTra.RALNOTEC.Models.Enums
{
    /// <summary>The key of a report column that only carries subtotals (no value of its own in the job summary).</summary>
    public static class PAGroupByReportItemType
    {
        public const string SubtotalOnly = "SubtotalOnly";
    }
}
