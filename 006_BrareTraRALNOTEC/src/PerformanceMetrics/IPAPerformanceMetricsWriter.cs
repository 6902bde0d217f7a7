namespace BrareTra.RALNOTEC.PerformanceMetrics
{
    /// <summary>
    /// Records the client service's timings and calls.
    /// </summary>
    public interface IPAPerformanceMetricsWriter
    {
        void AddProcessJobTime(long milliseconds);
        void AddClientCallTime(long milliseconds);
        void AddReleaseJobTime(long milliseconds);
        void AddParseTime(long milliseconds);
        void AddClientCall();
        void AddClient(string client);
    }

    /// <summary>
    /// Reads back what the writer recorded.
    /// </summary>
    public interface IPAPerformanceMetricsReader
    {
        long AvgProcessJobTime { get; }
        long AvgClientCallTime { get; }
        long AvgReleaseJobTime { get; }
        long ClientsServedPerDay { get; }
        long ClientCallsPerSecond { get; }
    }
}
