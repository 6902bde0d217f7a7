/*
 * Builds LINQ expression trees at run time, so callers can add case-insensitive text filters,
 * name-based sorting and paging to any IQueryable without writing the lambdas themselves. The
 * search overloads turn each string selector into string method calls against a trimmed,
 * lowercased search term. Each selector is rebound to the first selector's parameter with
 * ParameterReplacer, the calls are joined with Or or And, and GetWhereExpression wraps the result
 * in a Queryable.Where call. Paging sorts by the PagingInfo sort field, takes the full count and
 * then skips and takes one page. Only that Count runs a query; everything else just composes it
 * for the provider to run on enumeration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Common
{
    internal static partial class QueryableExtensions
    {
        /// <summary>
        /// Reflection handles for the string methods placed into the trees. They are resolved once
        /// in the static constructor and reused by every search.
        /// </summary>
        private static readonly MethodInfo StringContainsMethodInfo;
        private static readonly MethodInfo StringStartsWithMethodInfo;
        private static readonly MethodInfo StringTrimMethodInfo;
        private static readonly MethodInfo StringToLowerMethodInfo;

        /// <summary>
        /// Decides how the per-property groups in the array search overload are joined: And
        /// requires every property group to match, and Or requires any one of them.
        /// </summary>
        public enum MultiSearchOperator
        {
            And,
            Or
        }

        static QueryableExtensions()
        {
            StringContainsMethodInfo = typeof(string).GetMethod("Contains", new[] { typeof(string) });
            StringStartsWithMethodInfo = typeof(string).GetMethod("StartsWith", new[] { typeof(string) });
            StringTrimMethodInfo = typeof(string).GetMethod("Trim", new Type[0]);
            StringToLowerMethodInfo = typeof(string).GetMethod(nameof(string.ToLower), new Type[0]);
        }

        // Overload 1: search string specified and all search expressions
        public static IQueryable<TSource> WildcardSearch<TSource>(this IQueryable<TSource> source, string searchString, params Expression<Func<TSource, string>>[] propertiesToSearch)
        {
            // A blank term, as judged by the IsNullOrWhiteSpace extension, returns the query
            // unfiltered.
            if (searchString.IsNullOrWhiteSpace())
            {
                return source;
            }

            var searchStringExpression = Expression.Constant(searchString, typeof(string));

            // Trim and ToLower are added as calls inside the tree rather than applied here, so
            // they run wherever the provider evaluates the predicate.
            var trimmedSearchExpression = Expression.Call(searchStringExpression, StringTrimMethodInfo);

            var lowerSearchExpression = Expression.Call(trimmedSearchExpression, StringToLowerMethodInfo);

            var searchExpressionCollection = new List<MethodCallExpression>();

            // Loop all the search properties
            foreach (var propertyToSearch in propertiesToSearch)
            {
                // Each selector declares its own lambda parameter. Its body is rewritten to use
                // the first selector's parameter so that all bodies can share the single lambda
                // built by GetWhereExpression; otherwise that lambda would refer to parameters it
                // does not declare.
                var body = new ParameterReplacer(propertyToSearch.Parameters[0], propertiesToSearch[0].Parameters[0]).Visit(propertyToSearch.Body);
                var expRight = GetLowerSearchExpression<TSource>(body);

                var methodCallExpression =
                    Expression.Call(expRight, StringContainsMethodInfo, lowerSearchExpression);

                searchExpressionCollection.Add(methodCallExpression);
            }

            // At least one selector is required: with none, reading element 0 throws
            // ArgumentOutOfRangeException.
            Expression expFull = searchExpressionCollection[0];

            // Loop all the columns to search to produce the where % like % OR where % like %
            for (var count = 1; count < searchExpressionCollection.Count; count++)
            {
                // Expression.Or on bool operands is the non-short-circuit | operator. A row passes
                // when the value of any selector contains the term.
                expFull = Expression.Or(expFull, searchExpressionCollection[count]);
            }

            // Return a new queryable only if its all agonna work
            return source.Provider.CreateQuery<TSource>(GetWhereExpression(source, expFull, propertiesToSearch[0].Parameters[0]));
        }

        // Overload 2: Search using way more advanced things.
        public static IQueryable<TSource> WildcardSearch<TSource>(this IQueryable<TSource> source,
            string[] searchStrings,
            bool autoContains,
            MultiSearchOperator searchOperator,
            params Expression<Func<TSource, string>>[] propertiesToSearch)
        {
            // A null or empty array returns the query unfiltered. Blank entries are not removed
            // and are searched like any other term.
            if (searchStrings == null || searchStrings.Length == 0)
            {
                return source;
            }

            // Case one - Search any strings (could be one) in multiple fields with "Contains"
            if (autoContains == true)
            {
                // With autoContains, every property is tested against every term with Contains and
                // all tests are ORed: 2 properties and 3 terms give 6 tests, and a row matches if
                // any one passes. Prefix characters such as + or a double quote are not stripped
                // and stay part of the searched text.
                var orExpressionCollection = new List<MethodCallExpression>();

                foreach (var propertyToSearch in propertiesToSearch)
                {
                    // Loop thru the search terms
                    foreach (var searchString in searchStrings)
                    {
                        var trimmedSearchExpression = Expression.Call(Expression.Constant(searchString), StringTrimMethodInfo);

                        var lowerSearchExpression = Expression.Call(trimmedSearchExpression, StringToLowerMethodInfo);

                        // Convert to lowercase to do an insensitive search (toLower)
                        var expRight = GetLowerSearchExpression<TSource>(new ParameterReplacer(propertyToSearch.Parameters[0], propertiesToSearch[0].Parameters[0]).Visit(propertyToSearch.Body));

                        var methodCallExpression = Expression.Call(expRight, StringContainsMethodInfo, lowerSearchExpression);

                        orExpressionCollection.Add(methodCallExpression);
                    }
                }

                Expression orExpressionFull = orExpressionCollection[0];

                // Loop all the OR expressions to search to produce the where % like % OR where % like %
                for (var count = 1; count < orExpressionCollection.Count; count++)
                {
                    orExpressionFull = Expression.Or(orExpressionFull, orExpressionCollection[count]);
                }

                return source.Provider.CreateQuery<TSource>(GetWhereExpression(source, orExpressionFull, propertiesToSearch[0].Parameters[0]));
            }

            // Otherwise each property gets its own group of term tests ORed together, and the
            // groups are later joined by searchOperator.
            var orSearchExpressionCollection = new List<Expression>();

            foreach (var propertyToSearch in propertiesToSearch)
            {
                var orSearchExpressionCollectionLocal = new List<MethodCallExpression>();

                // Loop thru the search terms
                foreach (var searchString in searchStrings)
                {
                    var trimmedSearchExpression = Expression.Call(Expression.Constant(searchString), StringTrimMethodInfo);

                    var lowerSearchExpression = Expression.Call(trimmedSearchExpression, StringToLowerMethodInfo);

                    // Convert to lowercase to do an insensitive search (toLower)
                    var expRight = GetLowerSearchExpression<TSource>(new ParameterReplacer(propertyToSearch.Parameters[0], propertiesToSearch[0].Parameters[0]).Visit(propertyToSearch.Body));

                    // Check for how the search terms are structured
                    // http://stackoverflow.com/a/1232454
                    MethodCallExpression methodCallExpression =
                        // Determine if its a single search searchStrings term (not advanced mode) which will always start with a leading % so we're using Contains
                        searchStrings.Length == 1
                        ? Expression.Call(expRight, StringContainsMethodInfo, lowerSearchExpression)
                        : (searchString.StartsWith("+") ? Expression.Call(expRight, StringContainsMethodInfo, lowerSearchExpression) : null)
                        ??
                        (searchString.StartsWith("\"")
                            ? Expression.Call(expRight, StringStartsWithMethodInfo, lowerSearchExpression)
                            : null)
                        ?? Expression.Call(expRight, StringContainsMethodInfo, lowerSearchExpression);

                    // The test was chosen above. A single term always uses Contains. With several
                    // terms, one starting with + uses Contains, one starting with a double quote
                    // uses StartsWith, and any other uses Contains. The marker stays in the
                    // constant, so the StartsWith argument still begins with the quote.
                    orSearchExpressionCollectionLocal.Add(methodCallExpression);
                }

                // Within one property the term tests are ORed, so the property's group passes when
                // any term matches.
                Expression orExpressionFullLocal = orSearchExpressionCollectionLocal[0];

                // Loop all the searches of the OR expressions that are created per variable in propertiesToSearch
                for (var count = 1; count < orSearchExpressionCollectionLocal.Count; count++)
                {
                    orExpressionFullLocal = Expression.Or(orExpressionFullLocal, orSearchExpressionCollectionLocal[count]);
                }

                orSearchExpressionCollection.Add(orExpressionFullLocal);
            }

            // Example with And, properties Name and Code, and terms t1 and t2: (Name has t1 | Name
            // has t2) & (Code has t1 | Code has t2). Expression.And is the non-short-circuit & on
            // bool.
            Expression expFull = orSearchExpressionCollection[0];

            if (orSearchExpressionCollection.Count > 0)
            {
                // Loop all the columns to search to produce the where % like % OR where % like %
                for (var count = 1; count < orSearchExpressionCollection.Count; count++)
                {
                    // A searchOperator value other than And or Or leaves the later groups out of
                    // the combined expression.
                    switch (searchOperator) // Determine the operator to combine the columns
                    {
                        case MultiSearchOperator.And:
                            expFull = Expression.And(expFull, orSearchExpressionCollection[count]);
                            break;
                        case MultiSearchOperator.Or:
                            expFull = Expression.Or(expFull, orSearchExpressionCollection[count]);
                            break;
                    }
                }
            }

            // Return a new queryable only if its all agonna work
            try
            {
                // Only exceptions thrown while the Where call is created are caught here, and they
                // yield the unfiltered query. Errors raised when the provider later translates or
                // runs the query reach the caller on enumeration.
                return source.Provider.CreateQuery<TSource>(GetWhereExpression(source, expFull, propertiesToSearch[0].Parameters[0]));
            }
            catch (Exception)
            {
                // Something has gone wrong - Little bobby tables?
                return source;
            }
        }

        /// <summary>
        /// Single-term variant: the term's first character picks one test that is applied to every
        /// property. A leading double quote gives StartsWith, while + or plain text gives Contains,
        /// and the marker is kept in the searched text.
        /// </summary>
        public static IQueryable<TSource> WildcardSearch<TSource>(this IQueryable<TSource> source,
            string searchString, bool autoContains, params Expression<Func<TSource, string>>[] propertiesToSearch)
        {
            if (searchString.IsNullOrWhiteSpace())
            {
                return source;
            }

            var searchStringExpression = Expression.Constant(searchString, typeof(string));

            var trimmedSearchExpression = Expression.Call(searchStringExpression, StringTrimMethodInfo);

            var lowerSearchExpression = Expression.Call(trimmedSearchExpression, StringToLowerMethodInfo);

            var searchExpressionCollection = new List<MethodCallExpression>();

            // Loop all the search properties
            foreach (var propertyToSearch in propertiesToSearch)
            {
                // Leverage toLower method

                var expRight = GetLowerSearchExpression<TSource>(new ParameterReplacer(propertyToSearch.Parameters[0], propertiesToSearch[0].Parameters[0]).Visit(propertyToSearch.Body));

                var methodCallExpression =
                        searchString.StartsWith("+")
                        ? Expression.Call(expRight, StringContainsMethodInfo, lowerSearchExpression)
                        : (searchString.StartsWith("\"")
                            ? Expression.Call(expRight, StringStartsWithMethodInfo, lowerSearchExpression)
                            : Expression.Call(expRight, StringContainsMethodInfo, lowerSearchExpression));

                searchExpressionCollection.Add(methodCallExpression);
            }

            Expression expFull = searchExpressionCollection[0];

            // Loop all the columns to search to produce the where % like % OR where % like %
            for (var count = 1; count < searchExpressionCollection.Count; count++)
            {
                // The selectors are ORed, so a row matches when any property passes its test.
                expFull = Expression.Or(expFull, searchExpressionCollection[count]);
            }

            // Return a new queryable only if its all agonna work
            return source.Provider.CreateQuery<TSource>(GetWhereExpression(source, expFull, propertiesToSearch[0].Parameters[0]));
        }


        private static Expression GetWhereExpression<TSource>(IQueryable<TSource> query, Expression expression, ParameterExpression parameter)
        {
            // The parameter must be the same instance the body refers to. That is why callers pass
            // the first selector's parameter, which ParameterReplacer put into every body.
            var predicate = Expression.Lambda<Func<TSource, bool>>(expression, parameter);

            // Produces Queryable.Where<TSource>(query.Expression, quoted predicate) as a tree. The
            // caller turns it into a new query through the source's provider, and the original
            // query is left as it was.
            return Expression.Call(typeof(Queryable), "Where", new[] { typeof(TSource) }, query.Expression,
                            Expression.Quote(predicate));
        }

        /// <summary>
        /// Expression visitor that swaps one parameter for another, matched by reference. Any other
        /// parameter is visited unchanged.
        /// </summary>
        internal sealed class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression _from;
            private readonly ParameterExpression _to;

            public ParameterReplacer(ParameterExpression from, ParameterExpression to)
            {
                _from = from;
                _to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                return node == _from ? _to : base.VisitParameter(node);
            }
        }

        public static IQueryable<T> PagedList<T>(this IQueryable<T> query, int pageNumber, int pageSize, out int totalCount)
        {
            // Only the page number and page size are set here; the sort field keeps its initial
            // value from PagingInfo.
            var pagingInfo = new PagingInfo()
            {
                CurrentPage = pageNumber,
                RecordsPerPage = pageSize
            };

            return query.PagedList(pagingInfo, out totalCount);
        }

        public static IQueryable<T> PagedList<T>(this IQueryable<T> query, int pageNumber, int pageSize)
        {
            var pagingInfo = new PagingInfo()
            {
                CurrentPage = pageNumber,
                RecordsPerPage = pageSize
            };

            return query.PagedList(pagingInfo);
        }

        public static IQueryable<T> PagedList<T>(this IQueryable<T> query, PagingInfo pageInfo)
        {
            // The discard drops the total, but the count query still runs.
            return query.PagedList(pageInfo, out _);
        }

        public static IQueryable<T> PagedList<T>(this IQueryable<T> query, PagingInfo pageInfo, out int totalCount)
        {
            // Sorting is applied before Skip and Take, so page boundaries follow a defined order
            // whenever a sort field is set.
            query = query.OrderBy(pageInfo);

            // Count executes against the provider immediately. It counts every row of the sorted
            // query, not just the page.
            totalCount = query.Count();

            // Pages are 1-based: page 3 with 20 records per page skips 40 rows and takes the next
            // 20.
            return query.Skip((pageInfo.CurrentPage - 1) * pageInfo.RecordsPerPage).Take(pageInfo.RecordsPerPage);
        }

        /// <summary>
        /// A non-blank SortField sorts by that property in the given direction. Otherwise
        /// defaultSort, when supplied, is returned in place of source rather than applied to it, so
        /// it must already select the wanted rows. With neither, source comes back unsorted.
        /// </summary>
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source, PagingInfo pageInfo, IQueryable<T> defaultSort = null)
        {
            //Where a sortfield was provided, order by this using dynamic linq
            if (!string.IsNullOrWhiteSpace(pageInfo.SortField))
            {
                source = OrderBy(source, pageInfo.SortField, pageInfo.SortDirection);
            }
            else
            {
                if (null != defaultSort)
                {
                    source = defaultSort;
                }
            }

            return source;
        }

        // http://stackoverflow.com/a/43045
        public static IOrderedQueryable<TSource> OrderBy<TSource>(this IQueryable<TSource> source, string keySelector)
        {
            var parameter = Expression.Parameter(typeof(TSource), "item");
            // Expression.PropertyOrField finds the key by member name and throws ArgumentException
            // when TSource has no such property or field. The key's type becomes the TKey argument
            // of Queryable.OrderBy.
            var comparison = Expression.PropertyOrField(parameter, keySelector);
            var keySelectorExpression = Expression.Lambda(comparison, parameter);

            var orderByExpression = Expression.Call(typeof(Queryable), "OrderBy",
                new[] { parameter.Type, comparison.Type },
                source.Expression, Expression.Quote(keySelectorExpression));

            return (IOrderedQueryable<TSource>)source.Provider.CreateQuery(orderByExpression);
        }

        public static IOrderedQueryable<TSource> OrderByDescending<TSource>(this IQueryable<TSource> source, string keySelector)
        {
            // Built the same way as the ascending version, but calling
            // Queryable.OrderByDescending.
            var parameter = Expression.Parameter(typeof(TSource), "item");
            var comparison = Expression.PropertyOrField(parameter, keySelector);
            var keySelectorExpression = Expression.Lambda(comparison, parameter);

            var orderByExpression = Expression.Call(typeof(Queryable), "OrderByDescending",
                new[] { parameter.Type, comparison.Type },
                source.Expression, Expression.Quote(keySelectorExpression));

            return (IOrderedQueryable<TSource>)source.Provider.CreateQuery(orderByExpression);
        }

        /// <summary>
        /// Order by String Path
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="queryable"></param>
        /// <param name="sortStringPath"></param>
        /// <param name="sortDirection"></param>
        /// <returns></returns>
        private static IOrderedQueryable<T> OrderBy<T>(IQueryable<T> queryable, string sortStringPath, PASortDirection sortDirection)
        {
            var typeT = typeof(T);

            var parameterExpression = Expression.Parameter(typeT);

            // GetProperty looks up a single public property by its exact name, so a dotted path
            // does not resolve. When no property matches, MakeMemberAccess receives null and
            // throws.
            var property = typeT.GetProperty(sortStringPath);

            var propertyAccess = Expression.MakeMemberAccess(parameterExpression, property);

            var orderByExp = Expression.Lambda(propertyAccess, parameterExpression);

            var typeArguments = new Type[] { typeT, property.PropertyType };

            // Asc selects OrderBy; any other direction value selects OrderByDescending.
            var methodName = sortDirection == PASortDirection.Asc ? "OrderBy" : "OrderByDescending";

            var resultExpression = Expression.Call(typeof(Queryable), methodName, typeArguments, queryable.Expression, Expression.Quote(orderByExp));

            return queryable.Provider.CreateQuery<T>(resultExpression) as IOrderedQueryable<T>;
        }
    }
}
