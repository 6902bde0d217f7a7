using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace BrareTra.Common.DataLayer
{
    /// <summary>
    /// The context the unit of work runs on, and how it is made: the members EFUnitOfWork calls
    /// that no copy declares.
    /// </summary>
    internal partial class EFUnitOfWork
    {
        protected DbContext _context;

        /// <summary>
        /// Runs on a context the caller made (UnitOfWorkFactory hands in a BrareTraEntities).
        /// </summary>
        public EFUnitOfWork(DbContext context, IEFCustomModelBuilder customBuilder = null)
        {
            Setup(context, customBuilder);
        }

        protected void Setup(DbContext context, IEFCustomModelBuilder customBuilder)
        {
            _context = context;
        }

        protected static DbContext CreateDbContext(string connectionString, int queryTimeout, string providerName = null)
        {
            var context = new DbContext(connectionString);
            // A negative timeout keeps the provider's default.
            if (queryTimeout >= 0)
                ((IObjectContextAdapter)context).ObjectContext.CommandTimeout = queryTimeout;
            return context;
        }
    }
}
