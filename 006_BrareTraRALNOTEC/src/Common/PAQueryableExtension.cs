using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Provides common extensions for all PA models (using RowBase RowId pattern) to be included in repositories
    /// from: http://www.codeproject.com/Articles/448609/How-to-do-an-effective-search-using-catch-all-home
    /// </summary>
    /// <remarks>
    /// This should be a base concrete class for common extension methods (i.e., paging, searching)
    /// </remarks>
    internal static class PAQueryableExtension
    {

        /// <summary>
        /// Cached MethodInfo objects for the string methods used in built expressions, so
        /// reflection runs once instead of on every query.
        /// </summary>
        private static readonly System.Reflection.MethodInfo containsMethod;

        private static readonly System.Reflection.MethodInfo startsWithMethod;

        private static readonly System.Reflection.MethodInfo endsWithMethod;

        /// <summary>
        /// Lets a term become a SQL LIKE pattern in the generated query.
        /// </summary>
        private static readonly System.Reflection.MethodInfo likeMethod;

        private static readonly System.Reflection.MethodInfo equalsMethod;

        /// <summary>
        /// Builds the test of one string property against one term. autoContains matches the term
        /// anywhere in the value rather than needing wildcards.
        /// </summary>
        private static Expression BuildExpression<T0>(Expression<System.Func<T0, string>> path, string searchTerm, bool autoContains, PAQueryableExtension.MultiSearchOperator searchOperator)
        {
            return null;
        }


        /// <summary>
        /// Shortest overload, taking one term and any number of string properties to search.
        /// </summary>
        public static IQueryable<TSource> WildcardSearch<TSource>(this IQueryable<TSource> source, string searchString, params Expression<Func<TSource, string>>[] propertiesToSearch)
        {
            return null;
        }

        /// <summary>
        /// Several terms, each tested against every listed property. The operator sets whether rows
        /// must match all terms (And) or any term (Or).
        /// </summary>
        public static IQueryable<TSource> WildcardSearch<TSource>(this IQueryable<TSource> source, string[] searchStrings, bool autoContains, PAQueryableExtension.MultiSearchOperator searchOperator, params Expression<Func<TSource, string>>[] propertiesToSearch)
        {
            return null;
        }

        public static IQueryable<TSource> WildcardSearch<TSource>(this IQueryable<TSource> source, string searchString, bool autoContains, params Expression<Func<TSource, string>>[] propertiesToSearch)
        {
            return null;
        }

        /// <summary>
        /// Joins the per-term, per-property expressions into one predicate, so the database runs
        /// the whole search as a single query.
        /// </summary>
        private static Expression BuildMultiSearchExpression<T0>(IQueryable<T0> source, string[] searchStrings, bool autoContains, PAQueryableExtension.MultiSearchOperator searchOperator, Expression<Func<T0, string>>[] propertiesToSearch)
        {
            return null;
        }

        /// <summary>
        /// Returns subset of IQueryable
        /// </summary>
        /// <param name="pageNumber">Zero based page number</param>
        /// <param name="pageSize">Items per page</param>
        /// <returns>Subset of IQueryable</returns>
        /// <remarks>
        /// our goal is not to arrive at the lowest random pages with the least records, but to
        /// return a complete list of all the values using the least amount of memory possible. Our goal is to iteratively pull back a bite-sized value
        ///  from the database on each iteration, and then release it off the heap when we are done with it. This approach requires a minimal amount 
        ///  of memory usage on both the database, as well as the app server.
        /// </remarks>
        public static IQueryable<T> PagedList<T>(this IQueryable<T> query, int pageNumber, int pageSize, out int totalCount)
        {
            totalCount = 0;
            return null;
        }


        /// <summary>
        /// Same as the paging overload above but without the total count.
        /// </summary>
        public static IQueryable<T> PagedList<T>(this IQueryable<T> query, int pageNumber, int pageSize)
        {
            return null;
        }

        /// <summary>
        /// Returns a paged list from an IQueryable
        /// </summary>
        /// <remarks>
        /// our goal is not to arrive at the lowest random pages with the least records, but to
        /// return a complete list of all the values using the least amount of memory possible. Our goal is to iteratively pull back a bite-sized value
        ///  from the database on each iteration, and then release it off the heap when we are done with it. This approach requires a minimal amount 
        ///  of memory usage on both the database, as well as the app server.
        /// </remarks>
        public static IQueryable<T> PagedList<T>(this IQueryable<T> query, BrareTra.RALNOTEC.Models.PagingInfo pageInfo)
        {
            return null;
        }

        /// <summary>
        /// Returns a paged list from an IQueryable
        /// </summary>
        /// <remarks>
        /// our goal is not to arrive at the lowest random pages with the least records, but to
        /// return a complete list of all the values using the least amount of memory possible. Our goal is to iteratively pull back a bite-sized value
        ///  from the database on each iteration, and then release it off the heap when we are done with it. This approach requires a minimal amount 
        ///  of memory usage on both the database, as well as the app server.
        /// </remarks>
        public static IQueryable<T> PagedList<T>(this IQueryable<T> query, BrareTra.RALNOTEC.Models.PagingInfo pageInfo, out int totalCount)
        {
            totalCount = 0;
            return null;
        }

        /// <summary>
        /// Sorts an IQueryable using PAGridView query string standard
        /// </summary>
        /// <param name="defaultSort">optional param: ensures that the result dataset keeps the same sort order between pages, overriden by a sort by the user</param>
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source, BrareTra.RALNOTEC.Models.PagingInfo pageInfo, IQueryable<T> defaultSort = null)
        {
            return null;
        }

        /// <summary>
        /// Sorts by a property given by name as a string, such as a grid column name.
        /// </summary>
        public static IOrderedQueryable<TSource> OrderBy<TSource>(this IQueryable<TSource> source, string keySelector)
        {
            return null;
        }

        public static IOrderedQueryable<TSource> OrderByDescending<TSource>(this IQueryable<TSource> source, string keySelector)
        {
            return null;
        }

        /// <summary>
        /// Shared body of the name-based sorts. It builds a key lambda at runtime so the sort is
        /// turned into SQL rather than done in memory.
        /// </summary>
        private static IOrderedQueryable<T0> OrderByGenerated<T0>(IQueryable<T0> source, string keySelector, BrareTra.RALNOTEC.Models.PASortDirection sortDirection)
        {
            return null;
        }

        /// <summary>
        /// How several search terms combine.
        /// </summary>
        public enum MultiSearchOperator
        {
            And = 0,
            Or = 1,
        }
    }
}
