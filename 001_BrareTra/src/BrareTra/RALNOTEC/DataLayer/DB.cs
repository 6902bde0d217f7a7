namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The contexts a repository reaches through its DB: Db is the unit of work's, which the unit of
    /// work saves and disposes; NewDb a short-lived context of its own on the same database, which
    /// its caller saves and disposes.
    /// </summary>
    internal class DB
    {
        private readonly BrareTraEntities _db;

        public DB(BrareTraEntities db)
        {
            _db = db;
        }

        public BrareTraEntities Db
        {
            get { return _db; }
        }

        public BrareTraEntities NewDb()
        {
            return new BrareTraEntities();
        }
    }
}
