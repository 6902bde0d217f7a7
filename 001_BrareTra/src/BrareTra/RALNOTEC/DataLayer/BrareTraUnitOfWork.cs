using System.Data.Entity;
using System.Linq;
using System.Data.SqlClient;
using System.Data.Entity.SqlServer;
using NLog;

using BrareTra.Common.DataLayer;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Unit of work for the BrareTra entity database; the static setup below applies to every
    /// instance.
    /// </summary>
    class BrareTraUnitOfWork : EFUnitOfWork
    {
        /// <summary>
        /// Runs once per AppDomain, before the first instance or static member use, so the null
        /// initializer is in place before any BrareTraEntities context opens the database.
        /// </summary>
        static BrareTraUnitOfWork()
        {
            // Turn off Entity Framework's default database creation rules and migration/seed.
            Database.SetInitializer<BrareTraEntities>(null);

            // Make sure that we are using the MS Sql Server entity framework driver. This line prevents this 
            // application from attempting to "copy local" the Sql Server driver dll, which we do not need. We 
            // are telling Sql Server that we are definitely using this driver.
            var ensureDLLIsCopied = SqlProviderServices.Instance;
        }

        public BrareTraUnitOfWork(BrareTraEntities context)
            : base(context)
        {
        }

        /// <summary>
        /// The context the repositories of this unit of work read and write.
        /// </summary>
        public BrareTraEntities DataContext
        {
            get { return (BrareTraEntities)Context; }
        }

        /// <summary>
        /// The database connection of the context.
        /// </summary>
        public System.Data.Common.DbConnection Connection
        {
            get { return DataContext.Database.Connection; }
        }

        public override void Attach(object entity)
        {
            base.Attach(entity);
        }

        /// <summary>
        /// Saves the changes; a write that found its row changed or gone is reported as a
        /// BrareTraDataConcurrencyException, a row that breaks a unique key as a
        /// BrareTraDuplicateException, so callers need not know the database's errors.
        /// </summary>
        public override void Commit()
        {
            try
            {
                base.Commit();
            }
            catch (System.Data.Entity.Infrastructure.DbUpdateConcurrencyException ex)
            {
                throw new BrareTraDataConcurrencyException(ex.Message, ex);
            }
            catch (System.Data.Entity.Infrastructure.DbUpdateException ex) when (IsDuplicateKey(ex))
            {
                throw new BrareTraDuplicateException(ex.GetBaseException().Message, ex);
            }
        }

        /// <summary>
        /// Saves the changes of this unit of work (Commit).
        /// </summary>
        public void Save()
        {
            Commit();
        }

        /// <summary>
        /// A unique or primary key violation: SQL Server's errors 2627/2601, SQLite's constraint
        /// error naming one.
        /// </summary>
        internal static bool IsDuplicateKey(System.Exception ex)
        {
            var sql = ex.GetBaseException() as SqlException;
            if (sql != null)
                return sql.Number == 2627 || sql.Number == 2601;
            var lite = ex.GetBaseException() as System.Data.SQLite.SQLiteException;
            return lite != null && lite.ResultCode == System.Data.SQLite.SQLiteErrorCode.Constraint
                && (lite.Message.Contains("UNIQUE") || lite.Message.Contains("PRIMARY KEY"));
        }

        /// <summary>
        /// Runs a statement that returns no rows on this unit of work's database.
        /// </summary>
        public void ExecuteWithoutResults(string sql)
        {
            DataContext.Database.ExecuteSqlCommand(sql);
        }

        /// <summary>
        /// Runs a query on this unit of work's database and hands each row to onRow; the parameters are copied onto
        /// the database's own command by name and value.
        /// </summary>
        public void ExecuteReader(System.Action<System.Data.IDataRecord> onRow, string sql, params System.Data.Common.DbParameter[] parameters)
        {
            var connection = DataContext.Database.Connection;
            var wasClosed = connection.State != System.Data.ConnectionState.Open;
            if (wasClosed)
                connection.Open();
            try
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    foreach (var parameter in parameters)
                    {
                        var copy = command.CreateParameter();
                        copy.ParameterName = parameter.ParameterName;
                        copy.Value = parameter.Value;
                        command.Parameters.Add(copy);
                    }
                    using (var reader = command.ExecuteReader())
                        while (reader.Read())
                            onRow(reader);
                }
            }
            finally
            {
                if (wasClosed)
                    connection.Close();
            }
        }


    }

    internal static class UnitOfWorkFactoryExtensions
    {
        /// <summary>
        /// A unit of work on the program's database, whose Connection the services' own queries run on.
        /// </summary>
        public static BrareTraUnitOfWork GetUnitOfWork(this IUnitOfWorkFactory factory)
        {
            return (BrareTraUnitOfWork)factory.CreateUnitOfWork();
        }

        /// <summary>
        /// A unit of work of the factory (CreateUnitOfWork).
        /// </summary>
        public static IUnitOfWork Create(this IUnitOfWorkFactory factory)
        {
            return factory.CreateUnitOfWork();
        }

        /// <summary>
        /// The database context of a unit of work on the program's database.
        /// </summary>
        public static BrareTraEntities GetDbContext(this IUnitOfWork unitOfWork)
        {
            return ((BrareTraUnitOfWork)unitOfWork).DataContext;
        }
    }
}
