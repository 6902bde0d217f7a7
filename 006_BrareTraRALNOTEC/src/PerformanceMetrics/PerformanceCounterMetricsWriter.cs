/*
 * Accepts timing and count samples through IPAPerformanceMetricsWriter, but every method has an
 * empty body. All samples are discarded, and nothing is kept for the reader to return.
 */
namespace BrareTra.RALNOTEC.PerformanceMetrics
{
    public class PerformanceCounterMetricsWriter : IPAPerformanceMetricsWriter
    {
        public PerformanceCounterMetricsWriter() { }

        internal static PerformanceCounterMetricsWriter Instance = new PerformanceCounterMetricsWriter();

        public void AddProcessJobTime(long milliseconds)
        {
        }

        public void AddClientCallTime(long milliseconds)
        {
        }

        public void AddReleaseJobTime(long milliseconds)
        {
        }

        public void AddParseTime(long milliseconds)
        {
        }

        public void AddClientCall()
        {
        }

        /// <summary>
        /// The client argument is ignored, so null or repeated clients have no effect.
        /// </summary>
        public void AddClient(string client)
        {
        }
    }
}
