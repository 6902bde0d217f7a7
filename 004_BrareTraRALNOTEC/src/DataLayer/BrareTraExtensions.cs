using System.Linq;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal static class BrareTraExtensions
    {
        /// <summary>
        /// Selects a single property value from a collection of entities
        /// </summary>
        /// <param name="query">The query to retrieve the entities</param>
        /// <param name="columnName">The column name to select from each retrieved row</param>
        public static IQueryable<TProperty> SelectColumn<T, TProperty>(this IQueryable<T> query, string columnName)
        {
            return null;
        }

        /// <summary>
        /// This method always returns null, whatever values deepLoad and rulesParent have.
        /// </summary>
        public static IQueryable<T> IncludeBasicRules<T>(this IQueryable<T> query, bool deepLoad = false, string rulesParent = "")
        {
            return null;
        }
    }
}
