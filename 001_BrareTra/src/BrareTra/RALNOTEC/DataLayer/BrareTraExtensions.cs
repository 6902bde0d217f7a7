using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

using BrareTra.RALNOTEC.Models;


namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// IEnumerable option (and similar) extensions
    /// </summary>
    internal static class BrareTraExtensions
    {

        /// <summary>
        /// Removes the entity from the set; a null entity (none found) is passed over.
        /// </summary>
        public static void Delete<T>(this DbSet<T> set, T entity) where T : class
        {
            if (entity != null)
                set.Remove(entity);
        }

        /// <summary>
        /// Always returns null whatever the column name, so callers must not chain query operators
        /// on the result.
        /// </summary>
        public static IQueryable<TProperty> SelectColumn<T, TProperty>(this IQueryable<T> query, string columnName)
        {
            return null;
        }

        /// <summary>
        /// Returns the given query with the commonly used basic rules passed eager loaded
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query"></param>
        /// <param name="deepLoad">True deep loads the Comparisons for the BasicRules too</param>
        /// <param name="rulesParent">If there is a parent that wraps the given rules, pass this parameter in with the wrapper appended to the Include statements</param>
        /// <returns></returns>
        public static IQueryable<T> IncludeBasicRules<T>(this IQueryable<T> query, bool deepLoad = false, string rulesParent = "")
        {
            //Condition, Exception, PriceProfile & ReportFix can have Comparisons (Rules), CustomText doesnt reference rules
            //Comparisons can reference other comparisons, so for deep loading we can eager load Comparisons deep too, which will load sub comparisons recursively

            var rules = query
                .Include(rulesParent + "ReportFix.Comparisons")
                .Include(rulesParent + "Exception.Comparisons")
                .Include(rulesParent + "PriceProfile.Comparisons")
                .Include(rulesParent + "CustomText.Comparisons")
                .Include(rulesParent + "FileFix.Comparisons");

            // The second level of Includes is added only on request, since each extra path widens
            // the generated SQL query.
            if (deepLoad)
            {
                // Each path loads the sub comparisons one level below the top-level comparisons of
                // that rule.
                rules = rules.Include(rulesParent + "ReportFix.Comparisons.SubComparisons")
                    .Include(rulesParent + "Exception.Comparisons.SubComparisons")
                    .Include(rulesParent + "PriceProfile.Comparisons.SubComparisons")
                    .Include(rulesParent + "CustomText.Comparisons.SubComparisons")
                    .Include(rulesParent + "FileFix.Comparisons.SubComparisons");
            }

            // With an empty rulesParent the paths start at the queried type itself, for example
            // "ReportFix.Comparisons".
            return rules;
        }
    }
}
