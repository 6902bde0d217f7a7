using BrareTra.Common;
using BrareTra.Common.DataLayer;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// All services must inherit this
    /// </summary>
    public abstract class BaseService
    {
        /// <summary>
        /// PA DataLayer Repository Factory
        /// </summary>
        protected IRepositoryFactory _repositoryFactory;

        /// <summary>
        /// PA DataLayer Unit of Work Factory
        /// </summary>
        protected IUnitOfWorkFactory _unitOfWorkFactory;

        /// <summary>
        /// Default Constructor
        /// </summary>
        protected BaseService() { }

        /// <summary>
        /// Overloaded constructor
        /// </summary>
        protected BaseService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
            // Neither argument is checked for null, and the parameterless constructor leaves both
            // fields null, so derived services must not assume they are set.
            _unitOfWorkFactory = unitOfWorkFactory;
            _repositoryFactory = repositoryFactory;
        }
    }

}
