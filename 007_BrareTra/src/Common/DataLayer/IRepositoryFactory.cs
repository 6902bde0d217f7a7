namespace BrareTra.Common.DataLayer
{
    /// <summary>
    /// Creates repositories that work within a unit of work.
    /// </summary>
    public interface IRepositoryFactory
    {
        /// <summary>
        /// Creates a repository of type T that works within the given unit of work, so its changes
        /// commit or roll back with that unit.
        /// </summary>
        T Create<T>(IUnitOfWork unitOfWork) where T : class;
    }
}
