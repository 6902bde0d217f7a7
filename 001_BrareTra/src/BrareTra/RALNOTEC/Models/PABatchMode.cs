/*
 * Batch mode choices: none, manual or automatic, with None as zero.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PABatchMode
    {
        None = 0,
        Manual,
        Automatic
    }
}
