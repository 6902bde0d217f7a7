using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Reflection;
using BrareTra.Common.DataLayer;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Instance of a a unit of work in the BrareTra database
    /// </summary>
    class UnitOfWorkFactory : IUnitOfWorkFactory
    {
        private static int _instanceCount = 0;
        private static object _syncLock = new object();

        /// <summary>
        /// Creates a new instance of a Unit of Work
        /// </summary>
        /// <returns></returns>
        public IUnitOfWork CreateUnitOfWork()
        {
            // Zero is passed as the query timeout for the parameterless overload, which keeps the
            // provider's default.
            return CreateUnitOfWork(0);
        }

        /// <summary>
        /// Creates a new instance of a Unit of Work with the timeout in seconds set
        /// </summary>
        /// <param name="queryTimeoutSeconds">Timeout in seconds</param>
        /// <returns>New instance of the Unit of Work</returns>
        public IUnitOfWork CreateUnitOfWork(int queryTimeoutSeconds)
        {
            var context = new BrareTraEntities();
            if (queryTimeoutSeconds > 0)
                context.Database.CommandTimeout = queryTimeoutSeconds;
            var uow = new BrareTraUnitOfWork(context);
            return uow;
        }
        /// <summary>
        /// applies Deadlock of Victim retry work around to the provided UOW
        /// </summary>
        /// <param name="uow"></param>
        private void DeadlockRetry(BrareTraUnitOfWork uow)
        {
            // The 'as' cast yields null if DataContext is not an IObjectContextAdapter, and the
            // next line then throws.
            var ctx = uow.DataContext as IObjectContextAdapter;
            var dbCtx = ctx.ObjectContext;

            // This reads a non-public ObjectContext field by its exact name. If the field is not
            // found, GetField returns null and SetValue throws.
            var field = dbCtx.GetType().GetField("_connectionHasRetryingExecutionStrategy", BindingFlags.Instance | BindingFlags.NonPublic);
            field.SetValue(dbCtx, true);
        }
    }

    /// <summary>
    /// The program's units of work under the name the services' parameterless constructors give them.
    /// </summary>
    class DefaultUnitOfWorkFactory : UnitOfWorkFactory
    {
    }
}
