using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;

namespace BrareTra.Common.DataLayer
{
    /// <summary>
    /// Resolves a repository type bound to a given unit of work, so several repositories can share
    /// one transaction.
    /// </summary>
    public interface IRepositoryFactory
    {
        T Create<T>(IUnitOfWork unitOfWork) where T : class;

        /// <summary>
        /// The repository of an entity type, on a database context of its own.
        /// </summary>
        IRepository<T> Create<T>() where T : class;
    }

    /// <summary>
    /// Reads and writes one entity type; the named procedures take the parameters given.
    /// </summary>
    public interface IRepository<T> where T : class
    {
        List<T> GetAll();
        T Retrieve(string procedure, List<SqlParameter> parameters);
        int ExecuteScalar(string procedure, List<SqlParameter> parameters);
        void Insert(T toInsert, string procedure, List<SqlParameter> parameters);
        void SaveOrUpdate(T toSave, string procedure, List<SqlParameter> parameters);
        void Delete(int id);
    }

    /// <summary>
    /// Disposing ends the unit of work; callers wrap it in a using block so an uncommitted
    /// transaction is not left open.
    /// </summary>
    public interface IUnitOfWork
        : System.IDisposable
    {
        /// <summary>
        /// BeginTrans must come before Commit or Rollback; those two end the transaction that
        /// BeginTrans opened.
        /// </summary>
        void BeginTrans();
        void Commit();
        void Rollback();
    }

    public interface IUnitOfWorkFactory
    {
        IUnitOfWork CreateUnitOfWork();
        /// <summary>
        /// The queryTimeout overload lets long-running work get a longer command timeout than the
        /// default overload gives.
        /// </summary>
        IUnitOfWork CreateUnitOfWork(int queryTimeout);
    }
}
