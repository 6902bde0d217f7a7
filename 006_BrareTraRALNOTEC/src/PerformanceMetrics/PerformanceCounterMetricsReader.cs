/*
 * Exposes metric values through IPAPerformanceMetricsReader, but every property here returns the
 * constant 0. Callers therefore see zero for all averages and rates, whatever was passed to the
 * writer.
 */
namespace BrareTra.RALNOTEC.PerformanceMetrics
{
    public class PerformanceCounterMetricsReader : IPAPerformanceMetricsReader
    {
        public PerformanceCounterMetricsReader() { }

        /// <summary>
        /// Shared instance created when the type is first initialized. The public constructor still
        /// allows other instances, and none of them hold any state.
        /// </summary>
        internal static PerformanceCounterMetricsReader Instance = new PerformanceCounterMetricsReader();

        public long AvgProcessJobTime
        {
            get
            {
                return 0;
            }
        }

        public long AvgClientCallTime
        {
            get
            {
                return 0;
            }
        }

        public long AvgReleaseJobTime
        {
            get
            {
                return 0;
            }
        }

        public long ClientsServedPerDay
        {
            get
            {
                return 0;
            }
        }

        public long ClientCallsPerSecond
        {
            get
            {
                return 0;
            }
        }
    }
}
