using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.PerformanceMetrics
{
    /// <summary>
    /// Average counter for parse time, grouped under the category passed in.
    /// </summary>
    internal class AvgParseTime : AveragePerformanceCounter
    {
        public AvgParseTime(string categoryName)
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
