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

        /// <summary>
        /// The transaction codes of the unit of work's context (a second DbSet of the type on the
        /// context is refused by EF).
        /// </summary>
        public System.Data.Entity.DbSet<Models.TransactionCode> TransactionCode
        {
            get { return _db.TransactionCodes; }
        }

        public int SaveChanges()
        {
            return _db.SaveChanges();
        }

        public BrareTraEntities NewDb()
        {
            return new BrareTraEntities();
        }
    }
}
