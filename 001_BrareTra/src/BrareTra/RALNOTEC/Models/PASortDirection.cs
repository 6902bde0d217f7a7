namespace BrareTra.RALNOTEC.Models
{
    public enum PASortDirection
    {
        /// <summary>
        /// None is -1, so Ascending is the default value 0.
        /// </summary>
        None = -1,
        Ascending = 0,
        Descending = 1,
        // the short name the custom report query builder uses
        Asc = Ascending
    }
}
