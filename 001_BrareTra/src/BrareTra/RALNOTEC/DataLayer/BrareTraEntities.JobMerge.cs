using System.Data.Entity;
using System.Linq;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The companies a job merge imports into (table Company; key CompanyId by convention).
    /// </summary>
    public partial class BrareTraEntities
    {
        public virtual DbSet<BrareTra.RALNOTEC.Models.Company> Companies { get; set; }
    }

    /// <summary>
    /// The merge services' calls on the context's sets: Find by a condition (the first match, null
    /// when none), Query (all its rows, as a query) and Insert (added; stored by the unit of
    /// work's Save).
    /// </summary>
    internal static class BrareTraEntitySetExtensions
    {
        public static T Find<T>(this DbSet<T> set, System.Linq.Expressions.Expression<System.Func<T, bool>> predicate) where T : class
        {
            return set.FirstOrDefault(predicate);
        }

        public static IQueryable<T> Query<T>(this DbSet<T> set) where T : class
        {
            return set;
        }

        public static void Insert<T>(this DbSet<T> set, T entity) where T : class
        {
            set.Add(entity);
        }
    }
}
