/*
 * Implements IRepositoryFactory; Create takes a unit of work and requires T to be a reference
 * type.
 */
using BrareTra.Common.DataLayer;

namespace BrareTra.RALNOTEC.DataLayer
{
    class RepositoryFactory : IRepositoryFactory
    {
        public T Create<T>(IUnitOfWork unitOfWork) where T : class
        {
            return null;
        }
    }
}
