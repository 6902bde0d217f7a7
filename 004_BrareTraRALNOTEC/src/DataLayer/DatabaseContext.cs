namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The name the job repository opens a BrareTra context of its own under, one per call (its
    /// using names the namespace BrareTra.Database, which here would hide EF's Database class from
    /// every BrareTra namespace).
    /// </summary>
    internal class DatabaseContext : BrareTraEntities
    {
        static DatabaseContext()
        {
            System.Data.Entity.Database.SetInitializer<DatabaseContext>(null);
        }
    }
}
