using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.PerformanceMetrics
{
    /// <summary>
    /// Average counter for job release time, grouped under the category passed in.
    /// </summary>
    internal class AvgReleaseJobTime : AveragePerformanceCounter
    {
        public AvgReleaseJobTime(string categoryName)
            : base(categoryName)
        {
        }

        public override string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
    }
}
