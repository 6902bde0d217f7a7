/*
 * Extends IQueryable with three groups of overloads: WildcardSearch, which takes one or more
 * search strings and string-returning property expressions; PagedList, which takes a page either
 * as a number and size or as a PagingInfo; and OrderBy and OrderByDescending, which take a
 * PagingInfo or a key given as a string. The overloads that report totalCount do so through an out
 * parameter.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Common
{
    internal static class PAQueryableExtension
    {
        public static IQueryable<TSource> WildcardSearch<TSource>(this IQueryable<TSource> source, string searchString, params Expression<Func<TSource, string>>[] propertiesToSearch)
        {
            return null;
        }

        /// <summary>
        /// Takes several search strings at once, with a MultiSearchOperator choosing And or Or
        /// between them.
        /// </summary>
        public static IQueryable<TSource> WildcardSearch<TSource>(this IQueryable<TSource> source, string[] searchStrings, bool autoContains, MultiSearchOperator searchOperator, params Expression<Func<TSource, string>>[] propertiesToSearch)
        {
            return null;
        }

        public static IQueryable<TSource> WildcardSearch<TSource>(this IQueryable<TSource> source, string searchString, bool autoContains, params Expression<Func<TSource, string>>[] propertiesToSearch)
        {
            return null;
        }

        public static IQueryable<T> PagedList<T>(this IQueryable<T> query, int pageNumber, int pageSize, out int totalCount)
        {
            // C# requires an out parameter to be assigned on every return path, so totalCount is
            // set before returning.
            totalCount = 0;
            return null;
        }

        public static IQueryable<T> PagedList<T>(this IQueryable<T> query, int pageNumber, int pageSize)
        {
            return null;
        }

        public static IQueryable<T> PagedList<T>(this IQueryable<T> query, PagingInfo pageInfo)
        {
            return null;
        }

        public static IQueryable<T> PagedList<T>(this IQueryable<T> query, PagingInfo pageInfo, out int totalCount)
        {
            totalCount = 0;
            return null;
        }

        /// <summary>
        /// defaultSort is optional and is null when the caller passes none.
        /// </summary>
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source, PagingInfo pageInfo, IQueryable<T> defaultSort = null)
        {
            return null;
        }

        public static IOrderedQueryable<TSource> OrderBy<TSource>(this IQueryable<TSource> source, string keySelector)
        {
            return null;
        }

        public static IOrderedQueryable<TSource> OrderByDescending<TSource>(this IQueryable<TSource> source, string keySelector)
        {
            return null;
        }

        /// <summary>
        /// Nested inside the extension class, so callers outside it name it
        /// PAQueryableExtension.MultiSearchOperator.
        /// </summary>
        public enum MultiSearchOperator
        {
            And,
            Or,
        }
    }
}
