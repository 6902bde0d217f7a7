using System;
using System.Data.Entity;
using System.Linq;
using System.Reflection;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Provides general extension methods to code
    /// </summary>
    /// <remarks>This is limited as these functions are used by multiple projects.</remarks>
    static class BrareTraExtensions
    {

        /// <summary>
        /// Select a single column from a query object. Type having column type
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="query"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public static IQueryable<TProperty> SelectColumn<T, TProperty>(this IQueryable<T> query, string columnName)
        {
            var arg = System.Linq.Expressions.Expression.Parameter(typeof(T), "x");
            // This throws ArgumentException if T has no property named columnName, and the name
            // must match exactly.
            var property = System.Linq.Expressions.Expression.Property(arg, columnName);
            var lambda = System.Linq.Expressions.Expression.Lambda(property, arg);
            // Queryable has two Select overloads with two parameters. Func<T,TResult> has two
            // generic arguments, while the indexed Func<T,int,TResult> has three, so Single picks
            // the plain selector.
            var method = typeof(System.Linq.Queryable).GetMethods().Single(m => m.Name == "Select" && m.GetParameters().Length == 2
                && m.GetParameters()[1].ParameterType.GetGenericArguments()[0].GetGenericArguments().Length == 2).MakeGenericMethod(typeof(T), typeof(TProperty));
            // This only composes the query, and nothing runs against the database until the result
            // is enumerated.
            return (IQueryable<TProperty>)method.Invoke(null, new object[] { query, lambda });
        }

        /// <summary>
        /// Extension method to provide simple eager loading of static data, as data for rules like allocation and plan pairs hundreds can be loaded, so this doesn't
        /// put these into memory every request.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query"></param>
        /// <param name="deepLoad">Deep Load the child objects</param>
        /// <param name="rulesParent">Where the Job Allocation or Plan Pair rules are sourced from</param>
        /// <returns></returns>
        public static IQueryable<T> IncludeBasicRules<T>(this IQueryable<T> query, bool deepLoad = false, string rulesParent = "")
        {
            // With no parent given, JobAllocationRule and JobAccountPairs use the "job" navigation
            // and every other type uses "allocation".
            if (string.IsNullOrEmpty(rulesParent))
            {
                if (typeof(T) == typeof(JobAllocationRule) || typeof(T) == typeof(JobAccountPairs)) { rulesParent = "job"; }
                else { rulesParent = "allocation"; }
            }
            // Include takes a dotted navigation path, so deep loads such as "job.account" depend
            // on this parent name.
            query = query.Include(rulesParent);
            if (deepLoad)
            {
                if (typeof(T) == typeof(JobAllocationRule) || typeof(T) == typeof(JobAccountPairs))
                    query = query.Include(rulesParent + ".account").Include(rulesParent + ".billingCode");
                else
                    query = query.Include(rulesParent + ".user").Include(rulesParent + ".billingCode");
                // Both rule kinds load device and entrystatus, while account or user was chosen by
                // type above.
                query = query.Include(rulesParent + ".device").Include(rulesParent + ".entrystatus");
            }

            return query;
        }
    }
}
