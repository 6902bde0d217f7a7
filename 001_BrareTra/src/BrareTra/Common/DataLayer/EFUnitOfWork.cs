/*
 * Implements IUnitOfWork for Entity Framework, but the constructors, the transaction methods and
 * Attach have empty bodies here, so each returns without doing anything. Dispose hands off to the
 * overridable OnDispose hook.
 */
namespace BrareTra.Common.DataLayer
{
    using System;
    using System.Data.Common;
    using System.Data.Entity;

	internal class EFUnitOfWork: IUnitOfWork
	{
		protected DbContextTransaction _transaction;

		#region Constructors

		/// <summary>
		/// Forwards to the provider-aware constructor with an empty provider name, passing the
		/// builder and timeout through unchanged.
		/// </summary>
		public EFUnitOfWork(string connectionString, IEFCustomModelBuilder customBuilder = null, int queryTimeout = -1): this(connectionString, "", customBuilder, queryTimeout){}

        public EFUnitOfWork(string connectionString, string providerName, IEFCustomModelBuilder customBuilder = null, int queryTimeout = -1)
		{
			
		}
		#endregion
		
		#region Transaction management

		public virtual void BeginTrans()
		{
		}

		public virtual void Commit()
		{
		}

		public virtual void Rollback()
		{
		}

		#endregion
		
		#region IDisposable

		/// <summary>
		/// Dispose is not virtual, so a subclass changes disposal only by overriding OnDispose.
		/// </summary>
		public void Dispose()
		{
			OnDispose();
		}
		
		protected virtual void OnDispose()
		{
		}
		#endregion
		
		public virtual void Attach(object entity)
		{
        }

        internal DbContext Context { get; }
    }
}
