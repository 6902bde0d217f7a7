/*
 * Two task enums. PATaskClass names what a background task does: exports, imports, report builds
 * and system work. PATaskState covers its lifecycle from waiting to run, through running and
 * cancelling, to its final results or deleted.
 */
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Models
{
    public enum PATaskClass
    {
        Unknown = 0,
        CustomFieldExport,
        CustomFieldImport,
        JobExport,
        JobAccountingRun,
        JobMergeExport,
        JobMergeImport,
        UserExport,
        UserImport,
        ReportDelivery,
        CannedReportBuild,
        AdhocReportBuild,
        ScheduledCannedReport,
        ScheduledAdHocReport,
        System,
        IDMIntegration
    }

    /// <summary>
    /// Members take their values from their position, so inserting one shifts every later number.
    /// </summary>
    public enum PATaskState
    {
        WaitingToRun = 0,
        Running,
        CancelPending,
        Cancelled,
        Successful,
        SuccessfulWithErrors,
        Unsuccessful,
        Deleted,
        Cancelling
    }
}
