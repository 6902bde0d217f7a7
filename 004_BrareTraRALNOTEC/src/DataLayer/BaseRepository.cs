/*
 * Shared base for repositories over one entity type, built on the unit of work's context. Single
 * Insert and Modify calls save at once. Batch Insert, Remove and IgnoreAll only change tracked
 * state until the unit of work is committed.
 */
using BrareTra.RALNOTEC.DataLayer;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal abstract class BaseRepository<T> where T:class
    {
        /// <summary>
        /// Derived classes must assign this set; the constructor only stores the unit of work.
        /// </summary>
        protected DbSet<T> _rootSet;
        protected BrareTraUnitOfWork _unitOfWork;

        public BaseRepository(BrareTraUnitOfWork unitOfWork)
        {
            this._unitOfWork = unitOfWork;
        }

        protected DbSet<Y> NewSet<Y>() where Y : class
        {
            return this._unitOfWork.Context.Set<Y>();
        }

        protected virtual void Insert(T entity)
        {
            _rootSet.Add(entity);
            this._unitOfWork.Commit();
        }

        /// <summary>
        /// Does nothing on a null or empty sequence or an unset set, and does not commit.
        /// </summary>
        protected virtual void Insert(IEnumerable<T> itemsToAdd)
        {
            if (_rootSet != null && itemsToAdd != null && itemsToAdd.Count() > 0)
            {
                foreach (var item in itemsToAdd)
                    _rootSet.Add(item);
            }
        }

        protected virtual void Insert<Y>(Y entity) where Y:class
        {
            NewSet<Y>().Add(entity);
            this._unitOfWork.Commit();
        }

        protected virtual void Modify(T entity)
        {
            this._unitOfWork.SetModified(entity);
            this._unitOfWork.Commit();
        }

        protected virtual void Modify<Y>(Y entity) where Y : class
        {
            this._unitOfWork.SetModified(entity);
            this._unitOfWork.Commit();
        }

        /// <summary>
        /// Saves whatever changes are already pending in the context.
        /// </summary>
        protected virtual void Modify()
        {
            this._unitOfWork.Commit();
        }

        /// <summary>
        /// A null entity is ignored; removal is saved on the next commit.
        /// </summary>
        protected virtual void Remove(T entity)
        {
            if (entity != null)
               _rootSet.Remove(entity);
        }

        protected virtual void Remove<Y>(Y entity) where Y : class
        {
            if (entity != null)
                NewSet<Y>().Remove(entity);
        }

        /// <summary>
        /// Unchanged resets each entry's original values to its current ones.
        /// </summary>
        protected virtual void IgnoreAll<Y>(List<Y> toIgnore) where Y:class
        {
            foreach (var item in toIgnore)
                this._unitOfWork.Context.Entry(item).State = System.Data.Entity.EntityState.Unchanged;
        }
    }
}
