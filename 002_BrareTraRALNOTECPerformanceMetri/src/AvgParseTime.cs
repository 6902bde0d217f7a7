/*
 * Counter for average parse time; its constructor only forwards the category name to
 * AveragePerformanceCounter.
 */
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.PerformanceMetrics
{
    internal partial class AvgParseTime : AveragePerformanceCounter
    {
        public AvgParseTime(string categoryName)
            : base(categoryName)
        {
        }
    }
}
