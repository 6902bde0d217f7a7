using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal abstract class BaseRepository<T>
        where T : class
    {
        protected BrareTraUnitOfWork _unitOfWork;
        protected DbSet<T> _rootSet;

        /// <summary>
        /// Static, so it is shared by every repository of the same T.
        /// </summary>
        private static object _syncObj = new object();

        /// <summary>
        /// The unit of work's context; the repositories read it as DBContext and as DbContext.
        /// </summary>
        protected BrareTraEntities DBContext
        {
            get { return _unitOfWork.DataContext; }
        }

        protected BrareTraEntities DbContext
        {
            get { return _unitOfWork.DataContext; }
        }

        /// <summary>
        /// The context under the names the transaction code repository gives it (Db: its DB).
        /// </summary>
        protected DB Db => DB;

        protected BrareTraEntities Context => DbContext;

        protected BrareTraEntities Ctx => DbContext;

        protected DB DB
        {
            get { return new DB(DbContext); }
        }

        private static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

        public BaseRepository(BrareTraUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
            // The set is bound once per repository, so the context must exist before the base
            // constructor runs.
            _rootSet = DBContext.Set<T>();

            Log.Debug(string.Format("{1} HashCode: {0}", this.GetHashCode(), this.GetType().Name));
        }


        protected DbSet<Y> NewSet<Y>() where Y : class
        {
            return DBContext.Set<Y>();
        }

        /// <summary>
        /// The base API the repositories of the other context base call (004's): the root set,
        /// an add, a delete by key, a save through the unit of work, a page of a query.
        /// </summary>
        protected DbSet<T> dbSet
        {
            get { return _rootSet; }
        }

        protected DbSet<T> ObjectSet
        {
            get { return _rootSet; }
        }

        protected void AddEntity(T entity)
        {
            Insert(entity);
        }

        /// <summary>
        /// All: the entity is added with the entities it references (EF adds the whole graph).
        /// </summary>
        protected void AddEntity(T entity, CreateUpdateMode mode)
        {
            Insert(entity);
        }

        protected void DeleteEntity(int id)
        {
            var entity = _rootSet.Find(id);
            if (entity != null)
                Remove(entity);
        }

        /// <summary>
        /// The context the repository works on: the unit of work's, which the unit of work, not
        /// the repository, releases.
        /// </summary>
        protected BrareTraEntities GetContext()
        {
            return DbContext;
        }

        protected void ReleaseContext(BrareTraEntities context)
        {
        }

        /// <summary>
        /// A context of the repository's own, which the caller disposes (repositories that open
        /// one per call); tracked or not, it is the same context here.
        /// </summary>
        protected BrareTraEntities getDb(bool tracked = true)
        {
            return new BrareTraEntities();
        }

        /// <summary>
        /// The same context of the repository's own under the name the copier profile repository
        /// gives it.
        /// </summary>
        protected BrareTraEntities GetDBContext()
        {
            return getDb();
        }

        protected void SaveChanges()
        {
            _unitOfWork.Commit();
        }

        /// <summary>
        /// The context as 004's task repository reaches it: contextProvider.PAContext, saved by
        /// contextProvider.Save().
        /// </summary>
        protected PAContextProvider contextProvider
        {
            get { return new PAContextProvider(_unitOfWork); }
        }

        /// <summary>
        /// The query's rows on the page asked for (all when there is no page size); totalCount is
        /// the count of every row.
        /// </summary>
        protected List<Y> GetPaginatedResult<Y>(IQueryable<Y> query, PagingInfo pageInfo, out int totalCount)
        {
            totalCount = query.Count();
            if (pageInfo == null || pageInfo.PageSize <= 0)
                return query.ToList();
            return query.Skip(pageInfo.PageIndex * pageInfo.PageSize).Take(pageInfo.PageSize).ToList();
        }



        #region Inserts


        protected virtual void Insert(T entity)
        {
            _rootSet.Add(entity);
        }

        protected virtual void Insert(IEnumerable<T> itemsToAdd)
        {
            _rootSet.AddRange(itemsToAdd);
        }

        protected virtual void Insert<Y>(Y entity) where Y : class
        {
            NewSet<Y>().Add(entity);
        }

        /// <summary>
        /// Adds the entity and saves it at once.
        /// </summary>
        protected virtual void Create(T entity)
        {
            Insert(entity);
            DbContext.SaveChanges();
        }

        /// <summary>
        /// Marks the entity modified and saves it at once.
        /// </summary>
        protected virtual void Update(T entity)
        {
            Modify(entity);
            DbContext.SaveChanges();
        }

        protected T GetById(int id)
        {
            return _rootSet.Find(id);
        }

        /// <summary>
        /// Throws when the unit of work holds no database context (the job search criteria and logical printer repositories check it before each call).
        /// </summary>
        protected void CheckDbIsValid()
        {
            if (DbContext == null)
                throw new System.InvalidOperationException("The unit of work has no database context.");
        }

        /// <summary>
        /// The context's set of Y to query (the custom job report repository's PA7Query).
        /// </summary>
        protected IQueryable<Y> PA7Query<Y>() where Y : class
        {
            return NewSet<Y>();
        }

        #endregion

        #region Updates
        protected virtual void Modify(T entity)
        {
            // Marks every property as modified, so the save writes all columns, not only the
            // changed ones.
            DBContext.Entry(entity).State = System.Data.Entity.EntityState.Modified;
        }

        protected virtual void Modify<Y>(Y entity) where Y : class
        {
            DBContext.Entry(entity).State = System.Data.Entity.EntityState.Modified;
        }

        protected virtual void Modify()
        {
            // Needed when values were set on an entity that is already tracked; it sets no state
            // itself.
            DBContext.ChangeTracker.DetectChanges();
        }
        #endregion

        #region Deletes
        protected virtual void Remove(T entity)
        {
            _rootSet.Remove(entity);
        }

        /// <summary>
        /// Removes the entity and saves it at once (the custom job report repository's Delete).
        /// </summary>
        protected virtual void Delete(T entity)
        {
            Remove(entity);
            DbContext.SaveChanges();
        }

        protected virtual void Remove<Y>(Y entity) where Y : class
        {
            NewSet<Y>().Remove(entity);
        }


        /// <summary>
        /// Detaching makes later saves skip these entities, including any edits already made to
        /// them.
        /// </summary>
        protected virtual void IgnoreAll<Y>(List<Y> toIgnore) where Y : class
        {
            foreach (var item in toIgnore)
                DBContext.Entry(item).State = System.Data.Entity.EntityState.Detached;

        }
        #endregion

    }

    /// <summary>
    /// A unit of work's context under the name the task repositories give it (PAContext), and its
    /// save.
    /// </summary>
    internal class PAContextProvider
    {
        private readonly BrareTraUnitOfWork _unitOfWork;

        public PAContextProvider(BrareTraUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public BrareTraEntities PAContext
        {
            get { return _unitOfWork.DataContext; }
        }

        public void Save()
        {
            PAContext.SaveChanges();
        }
    }

    /// <summary>
    /// What a repository's add writes.
    /// </summary>
    public enum CreateUpdateMode
    {
        All
    }
}
