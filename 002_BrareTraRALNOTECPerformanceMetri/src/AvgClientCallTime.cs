using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.PerformanceMetrics
{
    /// <summary>
    /// Average counter for client call handling time, grouped under the category passed in.
    /// </summary>
    internal class AvgClientCallTime : AveragePerformanceCounter
    {
        public AvgClientCallTime(string categoryName)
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
