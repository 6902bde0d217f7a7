namespace BrareTra.RALNOTEC.Models
{
    public enum ElmeNixMergeType
    {
        None = 0,
        Manual,
        Automatch
    }
}
