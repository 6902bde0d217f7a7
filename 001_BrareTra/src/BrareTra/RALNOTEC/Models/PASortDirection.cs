namespace BrareTra.RALNOTEC.Models
{
    public enum PASortDirection
    {
        /// <summary>
        /// None is -1, so Ascending is the default value 0.
        /// </summary>
        None = -1,
        Ascending = 0,
        Descending = 1
    }
}
