/*
 * Implements IUnitOfWorkFactory with two CreateUnitOfWork overloads, one taking a query timeout in
 * seconds; a static timeout in minutes and a static lock object are shared by every factory
 * instance.
 */
using BrareTra.Common.DataLayer;

namespace BrareTra.RALNOTEC.DataLayer
{
    class UnitOfWorkFactory : IUnitOfWorkFactory
    {
        private static int timeoutMinutes;
        private static object syncRoot;

        public IUnitOfWork CreateUnitOfWork()
        {
            return null;
        }

        public IUnitOfWork CreateUnitOfWork(int queryTimeoutSeconds)
        {
            return null;
        }

        private void SetTimeoutMinutes(BrareTraUnitOfWork unitOfWork)
        {
        }
    }
}
