using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// True for no collection or one without items.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> items)
        {
            return items == null || !items.Any();
        }
    }
}
