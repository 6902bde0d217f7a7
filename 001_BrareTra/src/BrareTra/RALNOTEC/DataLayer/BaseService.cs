using BrareTra.Common.DataLayer;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Holds the factories for services that take them through the constructor. The parameterless
    /// constructor leaves both null, so a subclass built that way fails on first use.
    /// </summary>
    public abstract class BaseService
   {
        protected IRepositoryFactory _repositoryFactory;
        protected IUnitOfWorkFactory _unitOfWorkFactory;

        protected BaseService()
        {
        }

        protected BaseService(BrareTra.Common.DataLayer.IUnitOfWorkFactory unitOfWorkFactory, BrareTra.Common.DataLayer.IRepositoryFactory repositoryFactory)
        {
            _repositoryFactory = repositoryFactory;
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// The factory of this service's units of work: the one given, else the program's database.
        /// </summary>
        private protected IUnitOfWorkFactory UnitOfWorkFactory
        {
            get { return _unitOfWorkFactory ?? new UnitOfWorkFactory(); }
        }

        /// <summary>
        /// The factory of this service's repositories: the one given, else the program's.
        /// </summary>
        private protected IRepositoryFactory RepositoryFactory
        {
            get { return _repositoryFactory ?? new RepositoryFactory(); }
        }

        /// <summary>
        /// Runs work on a unit of work (of the given factory, else of the program's database) and returns its result.
        /// </summary>
        private protected T UnitOfWorkScope<T>(System.Func<BrareTraUnitOfWork, T> work)
        {
            using (var unitOfWork = UnitOfWorkFactory.GetUnitOfWork())
            {
                return work(unitOfWork);
            }
        }
    }
}
