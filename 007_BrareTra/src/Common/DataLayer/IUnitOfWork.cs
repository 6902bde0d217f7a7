using System;

namespace BrareTra.Common.DataLayer
{
    /// <summary>
    /// Represents a transactional unit of work.
    /// </summary>
    public interface IUnitOfWork : IDisposable
    {
        /// <summary>
        /// Starts a transaction; Commit and Rollback are meant to follow it on the same unit.
        /// </summary>
        void BeginTrans();
        void Commit();
        void Rollback();
    }
}
