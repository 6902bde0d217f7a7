/*
 * Reads current metrics by building a new counter object on every property access; the three
 * averages are cast to long, and the two counts are returned unchanged.
 */
namespace BrareTra.RALNOTEC.PerformanceMetrics {
	public class PerformanceCounterMetricsReader : IPAPerformanceMetricsReader {
		public long AvgProcessJobTime => ( long )new AvgProcessJobTime().Value;
		public long AvgClientCallTime => ( long )new AvgClientCallTime().Value;
		public long AvgReleaseJobTime => ( long )new AvgReleaseJobTime().Value;
		public long ClientsServedPerDay => new ClientsServedPerDay().Value;
		public long ClientCallsPerSecond => new ClientCallsPerSecond().Value;
	}
}
