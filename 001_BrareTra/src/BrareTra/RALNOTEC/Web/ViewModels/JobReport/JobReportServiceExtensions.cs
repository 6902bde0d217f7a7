using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.Reporting;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobReport
{
    /// <summary>
    /// The job report screen's column rows.
    /// </summary>
    public static class JobReportServiceExtensions
    {
        /// <summary>
        /// A row of the column editor at the index for the job column of the key (a key that names
        /// no column keeps itself as its heading).
        /// </summary>
        public static JobColumnViewModel GetJobColumnViewModel(this IJobCustomReportService service, int index, string columnKey)
        {
            var column = new JobColumnService().GetColumn(columnKey);
            return new JobColumnViewModel
            {
                Index = index, ColumnKey = columnKey, DisplayName = column?.DisplayName ?? columnKey,
                CustomFieldId = column?.CustomFieldId ?? 0, ColumnType = column?.ColumnType ?? default(Models.Enums.PAColumnType), CanTotal = column?.IsTotalable ?? false
            };
        }
    }
}
