/*
 * Which jobs a merge export takes: all of them, those since the last export, or those since a
 * custom date.
 */
namespace BrareTra.RALNOTEC.JobMerge
{
    public enum PAJobMergeExportType
    {
        All = 0,
        SinceLastExport,
        SinceCustomDate
    }
}
