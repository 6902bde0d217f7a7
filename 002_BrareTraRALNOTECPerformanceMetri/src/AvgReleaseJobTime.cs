/*
 * Counter for average job release time; its constructor only forwards the category name to
 * AveragePerformanceCounter.
 */
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.PerformanceMetrics
{
    internal partial class AvgReleaseJobTime : AveragePerformanceCounter
    {
        public AvgReleaseJobTime(string categoryName)
            : base(categoryName)
        {
        }
    }
}
