using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Reads and writes the canned report containers and reports of a ReportingUnitOfWork's
    /// context. orderBy and includes name members; an include that is no navigation of the
    /// stored entity (a report's Parameters, kept in its blob) is read with the entity itself.
    /// </summary>
    internal class ReportingRepository
    {
        private readonly BrareTraEntities _context;

        public ReportingRepository(BrareTraEntities context)
        {
            _context = context;
        }

        public IQueryable<T> List<T>(Expression<Func<T, bool>> where) where T : class
        {
            return _context.Set<T>().Where(where);
        }

        /// <summary>
        /// The stored rows the filter finds, then the given entities not yet stored that it
        /// finds too.
        /// </summary>
        public List<T> List<T>(Expression<Func<T, bool>> where, IEnumerable<string> orderBy, IEnumerable<string> includes, IEnumerable<T> unsaved) where T : class
        {
            var found = Query(where, orderBy, includes).ToList();
            found.AddRange(unsaved.Where(where.Compile()).Except(found));
            return found;
        }

        public List<T> List<T>(Expression<Func<T, bool>> where, IEnumerable<string> orderBy, IEnumerable<string> includes, params Expression<Func<T, object>>[] includeMembers) where T : class
        {
            var query = Query(where, orderBy, includes);
            foreach (var member in includeMembers)
                query = query.Include(member);
            return query.ToList();
        }

        /// <summary>
        /// The page of all rows asked for, sorted by its column (by the key when it names none);
        /// totalCount counts every row.
        /// </summary>
        public List<T> List<T>(PagingInfo pageInfo, out int totalCount) where T : class
        {
            IQueryable<T> query = _context.Set<T>();
            totalCount = query.Count();
            var sortColumn = pageInfo == null || string.IsNullOrEmpty(pageInfo.SortColumn) ? EntityType<T>().KeyMembers.First().Name : pageInfo.SortColumn;
            query = OrderBy(query, sortColumn, pageInfo != null && string.Equals(pageInfo.SortDirection, "DESC", StringComparison.OrdinalIgnoreCase), true);
            if (pageInfo == null || pageInfo.PageSize <= 0)
                return query.ToList();
            return query.Skip(pageInfo.PageIndex * pageInfo.PageSize).Take(pageInfo.PageSize).ToList();
        }

        public void Add<T>(T entity) where T : class
        {
            _context.Set<T>().Add(entity);
        }

        public void Remove<T>(T entity) where T : class
        {
            _context.Set<T>().Remove(entity);
        }

        private IQueryable<T> Query<T>(Expression<Func<T, bool>> where, IEnumerable<string> orderBy, IEnumerable<string> includes) where T : class
        {
            IQueryable<T> query = _context.Set<T>();
            var navigations = EntityType<T>().NavigationProperties.Select(n => n.Name).ToList();
            foreach (var include in includes.Where(navigations.Contains))
                query = query.Include(include);
            query = query.Where(where);
            var first = true;
            foreach (var member in orderBy)
            {
                query = OrderBy(query, member, false, first);
                first = false;
            }
            return query;
        }

        private EntityType EntityType<T>()
        {
            return ((IObjectContextAdapter)_context).ObjectContext.MetadataWorkspace
                .GetItems<EntityType>(DataSpace.CSpace).Single(e => e.Name == typeof(T).Name);
        }

        private static IQueryable<T> OrderBy<T>(IQueryable<T> query, string member, bool descending, bool first)
        {
            var row = Expression.Parameter(typeof(T), "row");
            var key = Expression.Property(row, member);
            var method = (first ? "OrderBy" : "ThenBy") + (descending ? "Descending" : "");
            var call = Expression.Call(typeof(Queryable), method, new[] { typeof(T), key.Type }, query.Expression, Expression.Lambda(key, row));
            return query.Provider.CreateQuery<T>(call);
        }
    }
}
