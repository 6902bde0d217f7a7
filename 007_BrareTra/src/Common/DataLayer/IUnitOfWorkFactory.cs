namespace BrareTra.Common.DataLayer
{
    /// <summary>
    /// Creates units of work.
    /// </summary>
    public interface IUnitOfWorkFactory
    {
        /// <summary>
        /// Creates a unit of work that uses the default query timeout.
        /// </summary>
        IUnitOfWork CreateUnitOfWork();
        /// <summary>
        /// Creates a unit of work whose queries use the given timeout.
        /// </summary>
        IUnitOfWork CreateUnitOfWork(int queryTimeout);
    }
}
