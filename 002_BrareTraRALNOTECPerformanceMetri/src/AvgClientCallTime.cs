/*
 * Counter for average client call time; its constructor only forwards the category name to
 * AveragePerformanceCounter.
 */
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.PerformanceMetrics
{
    internal partial class AvgClientCallTime : AveragePerformanceCounter
    {
        public AvgClientCallTime(string categoryName)
            : base(categoryName)
        {
        }
    }
}
