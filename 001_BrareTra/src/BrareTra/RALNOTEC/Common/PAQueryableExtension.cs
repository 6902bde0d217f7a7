using BrareTra.RALNOTEC.Models;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Web;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Query helpers that build LINQ expression trees by hand, so the resulting filters and sorts
    /// stay translatable by the query provider instead of running in memory.
    /// </summary>
    internal static class PAQueryableExtension
    {
        // Simple Extension to Search across string based fields for a single search term
        public static IQueryable<TSource> WildcardSearch<TSource>(this IQueryable<TSource> source, string searchString, params Expression<Func<TSource, string>>[] propertiesToSearch)
        {
            // A null, empty or whitespace term leaves the query unfiltered rather than matching
            // everything or nothing.
            if (string.IsNullOrWhiteSpace(searchString))
                return source;

            // Every lambda built here must reuse this one parameter instance, or the provider
            // cannot bind the selector bodies to it.
            ParameterExpression parameterExpression = Expression.Parameter(typeof(TSource), "r");

            // Create Expression to check for null on the search on Null entry.
            Expression nullCheckExpression = Expression.NotEqual(parameterExpression, Expression.Constant(null, typeof(TSource)));

            // Every selector in propertiesToSearch is searched, and the term is passed
            // to string.Contains unchanged, with no '*' handling.
            Expression contains = null;
            foreach (var searchProperty in propertiesToSearch)
            {
                var propertyContains = Expression.Call(  //.Contains(searchString)
                    new QueryableExtensions.ParameterReplacer(searchProperty.Parameters[0], parameterExpression).Visit(searchProperty.Body),
                    typeof(string).GetMethod("Contains",
                        new[] { typeof(string) }),
                    Expression.Constant(searchString)
                );
                contains = contains == null ? propertyContains : Expression.OrElse(contains, propertyContains);
            }
            if (contains == null)
                return source;
            // AndAlso short-circuits, so the property is not read when the row itself is null.
            Expression wholeExpression = Expression.AndAlso(nullCheckExpression, contains);

            // Calling Queryable.Where through an expression, rather than in-memory filtering,
            // keeps the filter part of the provider's query.
            MethodCallExpression whereCallExpression = Expression.Call(
                                                           typeof(Queryable),
                                                           "Where",
                                                           new Type[] { source.ElementType },
                                                           source.Expression,
                                                           Expression.Lambda<Func<TSource, bool>>(wholeExpression, new ParameterExpression[] { parameterExpression })
                                                       );

            // The returned query is deferred; nothing runs until it is enumerated.
            return source.Provider.CreateQuery<TSource>(whereCallExpression);
        }

        /// <summary>
        /// Sets how the per-term clauses from the multi-term WildcardSearch are combined.
        /// </summary>
        public enum MultiSearchOperator
        {
            And,
            Or
        }

        /// <summary>
        /// Builds one term's clause across all properties: the null check AND'd with the matches on
        /// each property OR'd together, so any one property matching is enough.
        /// </summary>
        static Expression CreateWhereClause<TSource>(IQueryable<TSource> source, ParameterExpression parameterExpression, string searchString, bool autoContains, Expression<Func<TSource, string>>[] propertiesToSearch)
        {
            // Create Expression to check for null on the search on Null entry.
            Expression nullCheckExpression = Expression.NotEqual(parameterExpression, Expression.Constant(null, typeof(TSource)));

            // Create Expression for each parameter to search.
            Expression wholeExpression = null;
            // Each selector's Body is rebound to parameterExpression, so selectors written as
            // their own lambdas bind to the one parameter of the tree.
            foreach (var searchProperty in propertiesToSearch)
            {
                var body = new QueryableExtensions.ParameterReplacer(searchProperty.Parameters[0], parameterExpression).Visit(searchProperty.Body);
                var contains = Expression.Call(instance: body, method: typeof(string).GetMethod("Contains", new[] { typeof(string) }), arguments: Expression.Constant(value: searchString.Replace("*", "")));
                // A term ending in '*' becomes a StartsWith on the term without its asterisks,
                // for example "abc*" gives "abc".
                var whilecard = Expression.Call(instance: body, method: typeof(string).GetMethod("StartsWith", new[] { typeof(string) }), arguments: Expression.Constant(searchString.Replace("*", "")));
                // The first property seeds the chain, and each later property is added with
                // OrElse; the null check is joined to the whole chain below.
                Expression match = searchString.EndsWith("*") ? whilecard : contains;
                wholeExpression = wholeExpression == null ? match : Expression.OrElse(wholeExpression, match);
            }

            // With no properties this is null, and the callers pass it on to Expression.Lambda.
            return wholeExpression == null ? null : Expression.AndAlso(nullCheckExpression, wholeExpression);
        }

        /// <summary>
        /// Applies several terms at once; blank terms are skipped, and the rest are joined with AND
        /// or OR according to searchOperator.
        /// </summary>
        public static IQueryable<TSource> WildcardSearch<TSource>(this IQueryable<TSource> source, string[] searchStrings, bool autoContains, MultiSearchOperator searchOperator, params Expression<Func<TSource, string>>[] propertiesToSearch)
        {
            ParameterExpression parameterExpression = Expression.Parameter(typeof(TSource), "r");
            // Create Expression for each parameter to search.
            Expression wholeExpression = null;
            // searchStrings must not be null, because foreach over a null array throws.
            foreach (var searchString in searchStrings)
            {
                if (!string.IsNullOrWhiteSpace(searchString))
                {
                    var filterExpression = CreateWhereClause(source, parameterExpression, searchString, autoContains, propertiesToSearch);
                    // The first non-blank term starts the chain, so the operator only joins the
                    // second and later terms.
                    wholeExpression = wholeExpression == null ? filterExpression :
                        searchOperator == MultiSearchOperator.And ? Expression.AndAlso(wholeExpression, filterExpression) :
                        Expression.OrElse(wholeExpression, filterExpression);
                }

            }

            // Returns the query unchanged when every term was blank, so callers never get an empty
            // Where.
            if (wholeExpression == null)
                return source;

            MethodCallExpression whereCallExpression = Expression.Call(
                                                           typeof(Queryable),
                                                           "Where",
                                                           new Type[] { source.ElementType },
                                                           source.Expression,
                                                           Expression.Lambda<Func<TSource, bool>>(wholeExpression, new ParameterExpression[] { parameterExpression })
                                                       );

            return source.Provider.CreateQuery<TSource>(whereCallExpression);
        }

        /// <summary>
        /// Wildcards the search.
        /// </summary>
        /// <typeparam name="TSource">The type of the source.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="searchString">The search string.</param>
        /// <param name="autoContains">The auto contains.</param>
        /// <param name="propertiesToSearch">The properties to search.</param>
        public static IQueryable<TSource> WildcardSearch<TSource>(this IQueryable<TSource> source, string searchString, bool autoContains, params Expression<Func<TSource, string>>[] propertiesToSearch)
        {
            // A blank term returns the source unfiltered, as in the other overloads.
            if (string.IsNullOrWhiteSpace(searchString))
                return source;

            ParameterExpression parameterExpression = Expression.Parameter(typeof(TSource), "r");
            // The single-term form shares CreateWhereClause with the multi-term search, so '*'
            // handling is the same in both.
            var filterExpression = CreateWhereClause(source, parameterExpression, searchString, autoContains, propertiesToSearch);

            MethodCallExpression whereCallExpression = Expression.Call(
                                                           typeof(Queryable),
                                                           "Where",
                                                           new Type[] { source.ElementType },
                                                           source.Expression,
                                                           Expression.Lambda<Func<TSource, bool>>(filterExpression, new ParameterExpression[] { parameterExpression })
                                                       );

            return source.Provider.CreateQuery<TSource>(whereCallExpression);
        }

        /// <summary>
        /// Pageds the list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query">The query.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="totalCount">The total count.</param>
        public static IQueryable<T> PagedList<T>(this IQueryable<T> query, int pageNumber, int pageSize, out int totalCount)
        {
            // This Where on a non-null row is always true for rows coming from the store, so Count
            // and the page see the same rows.
            ParameterExpression parameterExpression = Expression.Parameter(typeof(T), "r");

            // Create Expression to check for null on the search on Null entry.
            Expression nullCheckExpression = Expression.NotEqual(parameterExpression, Expression.Constant(null, typeof(T)));

            MethodCallExpression whereCallExpression = Expression.Call(
                                                           typeof(Queryable),
                                                           "Where",
                                                           new Type[] { query.ElementType },
                                                           query.Expression,
                                                           Expression.Lambda<Func<T, bool>>(nullCheckExpression, new ParameterExpression[] { parameterExpression })
                                                       );

            query = query.Provider.CreateQuery<T>(whereCallExpression);

            // Count runs as a separate database round trip before the page query, so the total
            // comes from a different execution than the page.
            totalCount = query.Count(); 
            // pageNumber is 1-based: page 3 with a size of 10 skips 20 and takes 10. A pageNumber
            // of 0 gives a negative Skip.
            return query.Skip(pageSize * (pageNumber - 1)).Take(pageSize);
        }

        /// <summary>
        /// Pageds the list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query">The query.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        public static IQueryable<T> PagedList<T>(this IQueryable<T> query, int pageNumber, int pageSize)
        {
            // A null query yields null instead of throwing.
            if (query == null)
                return null;

            return query.Skip(pageSize * (pageNumber - 1)).Take(pageSize);
        }

        /// <summary>
        /// Pageds the list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query">The query.</param>
        /// <param name="pageInfo">The page information.</param>
        public static IQueryable<T> PagedList<T>(this IQueryable<T> query, PagingInfo pageInfo)
        {
            // Without paging info the whole query is returned, unpaged.
            if (pageInfo == null) 
                return query;

            // A page size of 0 is replaced with 10 and written back into the caller's PagingInfo.
            if (pageInfo.PageSize == 0)
                pageInfo.PageSize = 10;
            // For example, PageNumber 2 with PageSize 10 skips 10 rows and takes 10.
            return query.Skip(pageInfo.PageSize * (pageInfo.PageNumber - 1)).Take(pageInfo.PageSize);
        }

        /// <summary>
        /// Pageds the list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query">The query.</param>
        /// <param name="pageInfo">The page information.</param>
        /// <param name="totalCount">The total count.</param>
        public static IQueryable<T> PagedList<T>(this IQueryable<T> query, PagingInfo pageInfo, out int totalCount)
        {
            // The count is taken before the null check, so it is always filled in and always costs
            // one query, even when no paging applies.
            totalCount = query.Count();

            if (pageInfo == null) return query;
            // The size of 10 is written back into pageInfo, so later reads of it see 10 and not 0.
            if (pageInfo.PageSize == 0)
                pageInfo.PageSize = 10;

            return query.Skip(pageInfo.PageSize * (pageInfo.PageNumber - 1)).Take(pageInfo.PageSize);
        }

        /// <summary>
        /// Orders the by.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source">The source.</param>
        /// <param name="pageInfo">The page information.</param>
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source, PagingInfo pageInfo, IQueryable<T> defaultSort = null)
        {

            // reset marks that default sort values were put into pageInfo only for this call; they
            // are reverted below so the caller's state is left unchanged.
            bool reset = false;
            if (source != null && pageInfo != null)
            {
                if (pageInfo.SortField == "0" || pageInfo.SortField == null)
                {
                    reset = true;
                    pageInfo.SortField = "Created";
                    pageInfo.SortDirection = PASortDirection.Descending;
                }
                // A blank SortField skips sorting entirely and returns the source unordered.
                if (!string.IsNullOrWhiteSpace(pageInfo.SortField))
                    if ((pageInfo.SortDirection == PASortDirection.Descending))
                    {
                        // The default sort is applied with ThenBy as a secondary key, after the
                        // requested field.
                        if (defaultSort != null)
                            source = source.OrderByDescending(pageInfo.SortField).ThenBy(defaultSort);
                        else
                            source = source.OrderByDescending(pageInfo.SortField);
                    }
                    else
                    {
                        if (defaultSort != null)
                            source = source.OrderBy(pageInfo.SortField).ThenBy(defaultSort);
                        else
                            source = source.OrderBy(pageInfo.SortField);
                    }
                // Puts pageInfo back to the state it had before the defaults were applied.
                if (reset)
                {
                    pageInfo.SortField = null;
                    reset = false;
                    pageInfo.SortDirection = PASortDirection.Ascending;
                }
            }

            return source;
        }

        /// <summary>
        /// Sorts by a property given by name. Expression.Property throws when TSource has no
        /// property of that name.
        /// </summary>
        public static IOrderedQueryable<TSource> OrderBy<TSource>(this IQueryable<TSource> source, string keySelector)
        {
            // Picks the two-parameter Queryable.OrderBy (source and key), not the overload that
            // also takes a comparer.
            var genericMethod = typeof(Queryable)
                                .GetMethods().First(m => m.Name == "OrderBy" && m.GetParameters().Length == 2);

            ParameterExpression naampe = Expression.Parameter(typeof(TSource));
            MemberExpression nameExpr = Expression.Property(naampe, keySelector);
            // The key lambda is typed with the property's own type, so value-typed properties
            // need no conversion.
            var exp = Expression.Lambda(typeof(Func<,>).MakeGenericType(typeof(TSource), nameExpr.Type), nameExpr, naampe);

            // Invoke runs through reflection, so an exception thrown inside Queryable.OrderBy
            // reaches the caller wrapped in a TargetInvocationException.
            var orderByName =
                                      genericMethod.MakeGenericMethod(typeof(TSource), nameExpr.Type).Invoke(null, new object[] { source, exp });

            return (IOrderedQueryable<TSource>)orderByName;
        }

        /// <summary>
        /// The descending counterpart of the OrderBy above, built the same way.
        /// </summary>
        public static IOrderedQueryable<TSource> OrderByDescending<TSource>(this IQueryable<TSource> source, string keySelector)
        {
            var genericMethod = typeof(Queryable)
                                .GetMethods().First(m => m.Name == "OrderByDescending" && m.GetParameters().Length == 2);

            ParameterExpression naampe = Expression.Parameter(typeof(TSource));
            MemberExpression nameExpr = Expression.Property(naampe, keySelector);
            var nameLambda = Expression.Lambda(typeof(Func<,>).MakeGenericType(typeof(TSource), nameExpr.Type), nameExpr, naampe);

            var orderByName =
                                      genericMethod.MakeGenericMethod(typeof(TSource), nameExpr.Type).Invoke(null, new object[] { source, nameLambda });

            return (IOrderedQueryable<TSource>)orderByName;
        }

        /// <summary>
        /// Like the public string overloads, this version types the key with the property's own
        /// type, so no object-typed key is involved.
        /// </summary>
        private static IOrderedQueryable<T> OrderBy<T>(this IQueryable<T> source, string property, PASortDirection direction)
        {
            string sortingDir;
            if (direction == PASortDirection.Descending)
                sortingDir = "OrderByDescending";
            else
                sortingDir = "OrderBy";
            ParameterExpression type = Expression.Parameter(typeof(T), "type");
            MemberExpression prop = Expression.Property(type, property);
            LambdaExpression sortExpression = Expression.Lambda(prop, type);

            // The element type and the key type must match the property exactly, or
            // Expression.Call cannot resolve the generic Queryable method.
            MethodCallExpression methodCallExpression = Expression.Call(typeof(Queryable), sortingDir,
                                                                        new Type[] { source.ElementType, prop.Type },
                                                                        source.Expression,
                                                                        Expression.Quote(sortExpression));
            return (IOrderedQueryable<T>)source.Provider.CreateQuery<T>(methodCallExpression);
        }
    }
}
