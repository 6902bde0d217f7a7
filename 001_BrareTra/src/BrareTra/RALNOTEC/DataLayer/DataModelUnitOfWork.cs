using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using BrareTra.Common.DataLayer;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// A unit of work as the services written on the data model container use it: a repository
    /// per entity type, a save, and stored procedures called by name. Disposing it drops what was
    /// not saved.
    /// </summary>
    internal class DataModelUnitOfWork : IDisposable
    {
        private readonly BrareTraUnitOfWork _unitOfWork;

        public DataModelUnitOfWork(BrareTraUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public DataModelRepository<T> Repository<T>() where T : class
        {
            return new DataModelRepository<T>(_unitOfWork.DataContext);
        }

        public void SaveChanges()
        {
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Runs the stored procedure (T-SQL EXEC) with a parameter for each property of the object
        /// given, named after it; the count of rows it reports.
        /// </summary>
        public int SPExecuteNonQuery(string procedure, object parameters = null)
        {
            var properties = parameters == null ? new System.Reflection.PropertyInfo[0] : parameters.GetType().GetProperties();
            using (var command = _unitOfWork.Connection.CreateCommand())
            {
                var values = properties.Select(property =>
                {
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = "@" + property.Name;
                    parameter.Value = property.GetValue(parameters) ?? DBNull.Value;
                    return (object)parameter;
                }).ToArray();
                return _unitOfWork.DataContext.Database.ExecuteSqlCommand(
                    "EXEC " + procedure + string.Join(",", properties.Select(property => " @" + property.Name)), values);
            }
        }

        public void Dispose()
        {
            _unitOfWork.Dispose();
        }
    }

    /// <summary>
    /// The rows of one entity type in a data model unit of work.
    /// </summary>
    internal class DataModelRepository<T> where T : class
    {
        private readonly BrareTraEntities _context;

        public DataModelRepository(BrareTraEntities context)
        {
            _context = context;
        }

        public void Add(T entity)
        {
            _context.Set<T>().Add(entity);
        }

        public IQueryable<T> Query()
        {
            return _context.Set<T>();
        }

        public IQueryable<T> Query(Expression<Func<T, bool>> predicate)
        {
            return _context.Set<T>().Where(predicate);
        }

        /// <summary>
        /// Marks the entity modified, so the save writes all its columns.
        /// </summary>
        public void Update(T entity)
        {
            _context.Entry(entity).State = EntityState.Modified;
        }
    }

    internal static class DataModelUnitOfWorkExtensions
    {
        /// <summary>
        /// A data model unit of work on the factory's database, the container TContainer names.
        /// </summary>
        public static DataModelUnitOfWork CreateUnitOfWork<TContainer>(this IUnitOfWorkFactory factory) where TContainer : BrareTraEntities
        {
            return new DataModelUnitOfWork(factory.GetUnitOfWork());
        }

        /// <summary>
        /// The same for reads that need not wait for writers: a reader of this program's database
        /// (SQLite) sees only what other connections committed, so it is the plain unit of work.
        /// </summary>
        public static DataModelUnitOfWork CreateReadUncommittedUnitOfWork<TContainer>(this IUnitOfWorkFactory factory) where TContainer : BrareTraEntities
        {
            return factory.CreateUnitOfWork<TContainer>();
        }
    }
}
