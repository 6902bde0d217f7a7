using System;
using BrareTra.Common.DataLayer;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// One unit of work around a repository, as the services on the repositories read and write:
    /// a read runs on a repository of a unit of work of its own; a write commits its unit after.
    /// </summary>
    public static class RepositoryWork
    {
        public static T Read<TRepository, T>(this IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory, Func<TRepository, T> read) where TRepository : class
        {
            using (IUnitOfWork unitOfWork = unitOfWorkFactory.CreateUnitOfWork())
                return read(repositoryFactory.Create<TRepository>(unitOfWork));
        }

        public static void Write<TRepository>(this IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory, Action<TRepository> write) where TRepository : class
        {
            using (IUnitOfWork unitOfWork = unitOfWorkFactory.CreateUnitOfWork())
            {
                write(repositoryFactory.Create<TRepository>(unitOfWork));
                unitOfWork.Commit();
            }
        }
    }
}
