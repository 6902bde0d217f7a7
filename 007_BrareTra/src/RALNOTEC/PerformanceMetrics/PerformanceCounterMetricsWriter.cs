/*
 * Records job, call and parse timings and client counts into performance counters. Each timing
 * call builds a new counter instance and adds the milliseconds to its value. Only the
 * clients-per-day counter is a single static instance shared by all writers. It receives every
 * client name except the server's own marker.
 */
using BrareTra.RALNOTEC.ClientServer;

namespace BrareTra.RALNOTEC.PerformanceMetrics {
	public class PerformanceCounterMetricsWriter : IPAPerformanceMetricsWriter {

		private static readonly ClientsServedPerDay clientsServedPerDay = new ClientsServedPerDay();

		public void AddProcessJobTime(long milliseconds) {
			var value = ( uint )milliseconds;
			new AvgProcessJobTime().Value += value;
		}

		public void AddClientCallTime(long milliseconds) {
			var value = ( uint )milliseconds;
			new AvgClientCallTime().Value += value;
		}

		public void AddReleaseJobTime(long milliseconds) {
			var value = ( uint )milliseconds;
			new AvgReleaseJobTime().Value += value;
		}

		public void AddParseTime(long milliseconds) {
			var value = ( uint )milliseconds;
			new AvgParseTime().Value += value;
		}

		public void AddClientCall() {
			new ClientCallsPerSecond().Increment();
		}

		public void AddClient(string client) {
			// Calls carrying the server's own client info are not counted as served clients.
			if (client == PaAgentInfoPackageExtensions.SERVER_CLIENT_INFO) {
				return;
			}
			clientsServedPerDay.AddClient(client);
		}

	}
}
