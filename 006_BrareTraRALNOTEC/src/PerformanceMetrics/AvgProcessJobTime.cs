namespace BrareTra.RALNOTEC.PerformanceMetrics
{
    /// <summary>
    /// Name is null, so anything keying counters by name must handle null.
    /// </summary>
    internal class AvgProcessJobTime : AveragePerformanceCounter
    {
        internal static AvgProcessJobTime Instance = new AvgProcessJobTime();

        public override string Name
        {
            get
            {
                return null;
            }
        }
    }
}
