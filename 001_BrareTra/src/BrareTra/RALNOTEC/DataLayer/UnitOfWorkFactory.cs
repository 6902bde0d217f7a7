/*
 * Creates BrareTra units of work wired to a fresh RepositoryFactory, optionally with a query
 * timeout.
 */
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;


namespace BrareTra.RALNOTEC.DataLayer
{
    internal class UnitOfWorkFactory : IUnitOfWorkFactory
    {
        private static int queryTimeoutSeconds = 0;
        private static object sqlTimeoutLock = new object();

        public IUnitOfWork CreateUnitOfWork()
        {
            IUnitOfWork unitOfWork = new BrareTraUnitOfWork(new RepositoryFactory());
            return unitOfWork;
        }

        public IUnitOfWork CreateUnitOfWork(int queryTimeoutSeconds)
        {
            BrareTraUnitOfWork unitOfWork = new BrareTraUnitOfWork(new RepositoryFactory(), queryTimeoutSeconds);
            // The shared static timeout is applied first, then replaced on the next line by the
            // caller's value, which is the one the unit keeps.
            SetUnitOfWorkTimeout(unitOfWork);
            unitOfWork.QueryTimeoutSeconds = queryTimeoutSeconds;
            return unitOfWork;
        }

        private void SetUnitOfWorkTimeout(BrareTraUnitOfWork unitOfWork)
        {
            int timeout;
            // The lock serializes reads of the static timeout shared by all factory instances.
            lock (sqlTimeoutLock)
            {
                timeout = queryTimeoutSeconds;
            }
            unitOfWork.QueryTimeoutSeconds = timeout;
        }

    }
}
