namespace BrareTra.RALNOTEC.Models.Enums
{
    /// <summary>
    /// The database a column's field is named for: this program's (RALNOTEC) job database.
    /// </summary>
    public enum SQLServerVersion
    {
        RALNOTEC
    }
}
