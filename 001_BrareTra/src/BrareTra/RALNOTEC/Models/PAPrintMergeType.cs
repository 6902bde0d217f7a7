/*
 * Merge modes, numbered from 0; None (0) is the default value.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PAPrintMergeType
    {
        None = 0,
        Manual,
        Automatch
    }
}
