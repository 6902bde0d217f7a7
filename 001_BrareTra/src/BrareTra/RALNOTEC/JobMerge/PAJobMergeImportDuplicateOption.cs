/*
 * Choices for a duplicate job on merge import: allow it, overwrite or ignore.
 */
namespace BrareTra.RALNOTEC.JobMerge
{
    public enum PAJobMergeImportDuplicateOption
    {
        Allow = 0,
        Overwrite,
        Ignore
    }
}
