namespace BrareTra.RALNOTEC.PerformanceMetrics
{
    /// <summary>
    /// Average time taken to process a job that has come in.
    /// </summary>
    internal class AvgProcessJobTime : AveragePerformanceCounter
    {
        internal static AvgProcessJobTime Instance = new AvgProcessJobTime();

        public AvgProcessJobTime(string categoryName = "BrareTra")
            : base(categoryName)
        {
        }

        public override string Name => "AvgProcessJobTime";
    }
}
