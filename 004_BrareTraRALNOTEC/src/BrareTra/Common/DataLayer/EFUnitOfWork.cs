using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Data.SqlClient;

namespace BrareTra.Common.DataLayer
{
    /// <summary>
    /// Unit of Work for use with <see cref="Repository"/> to perform CRUD operations.
    /// Derive from this class to define your own strongly typed Unit of Work object.
    /// </summary>
    internal partial class EFUnitOfWork : IUnitOfWork, IDisposable
    {
        /// <summary>
        /// Null means no transaction is open; BeginTrans, Commit and Rollback rely on that to
        /// decide whether a transaction exists.
        /// </summary>
        protected DbContextTransaction _transaction = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connectionString">Connection string. The settings must exist in web.conig/app.config.</param>
        /// <param name="customBuilder">Optional implementation of <see cref="IEFCustomModelBuilder"/> interface 
        /// for custom modeling, such as data annotations/conventions not picked up by convention.</param>
        /// <param name="queryTimeout">Optional query timeout for any SQL command executed. 
        /// Defaults to 30 seconds.</param>
        public EFUnitOfWork(string connectionString, IEFCustomModelBuilder customBuilder = null,
            int queryTimeout = -1)
        {
            // A queryTimeout of -1 is passed through unchanged; CreateDbContext decides what a
            // negative value means.
            Setup(CreateDbContext(connectionString, queryTimeout), customBuilder);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connectionString">Connection string. The settings must exist in web.conig/app.config.</param>
        /// <param name="providerName">Database provider name for SQL command parameter placeholders, e.g. @, ? etc.</param>
        /// <param name="customBuilder">Optional implementation of <see cref="IEFCustomModelBuilder"/> interface 
        /// for custom modeling, such as data annotations/conventions not picked up by convention.</param>
        /// <param name="queryTimeout">Optional query timeout for any SQL command executed. 
        /// Defaults to 30 seconds.</param>
        public EFUnitOfWork(string connectionString, string providerName,
            IEFCustomModelBuilder customBuilder = null, int queryTimeout = -1)
        {
            Setup(CreateDbContext(connectionString, queryTimeout, providerName), customBuilder);
        }

        /// <summary>
        /// Begin a new transaction for repositories using this unit of work.
        /// </summary>
        public virtual void BeginTrans()
        {
            // Only one transaction at a time, so a second BeginTrans before Commit or Rollback
            // throws instead of replacing and losing the open transaction.
            if (_transaction != null)
                throw new InvalidOperationException(
                    "A transaction is already in place. Nested transactions are not supported.");

            // ReadCommitted means statements in this unit of work see only rows other transactions
            // have already committed.
            _transaction = Context.Database.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
        }

        /// <summary>
        /// Commit all changes to repositories using this particular unit of work.
        /// </summary>
        public virtual void Commit()
        {
            // Checks the backing field, not Context, so a disposed unit of work fails with a clear
            // ObjectDisposedException.
            if (_context == null)
                throw new ObjectDisposedException(
                    "This unit of work has been disposed and can no longer operate.");

            // Changes are saved before the transaction commits so they become part of it; if
            // SaveChanges throws, the transaction stays open for Rollback.
            _context.SaveChanges();

            // Without an open transaction, SaveChanges alone persists the changes.
            if (_transaction != null)
            {
                _transaction.Commit();
                _transaction.Dispose();
                // Clearing the field lets BeginTrans start a fresh transaction afterwards.
                _transaction = null;
            }
        }

        /// <summary>
        /// Rollback a transaction for repositories using this unit of work.
        /// </summary>
        public virtual void Rollback()
        {
            // With no open transaction this does nothing; changes already saved by Commit are not
            // undone.
            if (_transaction != null)
            {
                _transaction.Rollback();
                _transaction.Dispose();
                _transaction = null;
            }
        }

        /// <summary>
        /// Dispose of the <see cref="EFUnitOfWork"/>. All changes are lost from the unit of work unless Commit()
        /// is called first.
        /// </summary>
        public void Dispose()
        {
            // Disposing an uncommitted transaction discards its work, so nothing is committed
            // here.
            if (_transaction != null)
            {
                _transaction.Dispose();
                _transaction = null;
            }

            // The context is disposed last, after the transaction that uses its connection.
            OnDispose();
        }

        #region Overridable members

        /// <summary>
        /// Called by Dispose(). Override this method to specifically dispose of any additional types, 
        /// such as repositories.
        /// </summary>
        protected virtual void OnDispose()
        {
            Context.Dispose();
        }

        /// <summary>
        /// Attach an object which has been deserialized from a request/response.
        /// </summary>
        /// <param name="entity"></param>
        public virtual void Attach(object entity)
        {
            // Attach first so the entity is tracked; it enters the Unchanged state.
            Context.Set(entity.GetType()).Attach(entity);

            var post = entity as PostBackObject;
            if (post != null)
            {
                // A PostBackObject is marked Added or Modified so the next SaveChanges inserts or
                // updates it; any other object stays Unchanged and is not written.
                var state = post.IsNew ? System.Data.Entity.EntityState.Added : System.Data.Entity.EntityState.Modified;
                Context.Entry(entity).State = state;
            }
        }
        #endregion

        internal DbContext Context
        {
            get { return _context; }
        }
    }
}
