using System.Linq;

namespace BrareTra.RALNOTEC.RicohRegistration
{
    internal static class Is
    {
        /// <summary>
        /// Whether the value is one of the candidates.
        /// </summary>
        public static bool In<T>(T value, params T[] candidates)
        {
            return candidates.Contains(value);
        }
    }
}
