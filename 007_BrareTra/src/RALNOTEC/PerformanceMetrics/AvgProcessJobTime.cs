/*
 * Names an averaging performance counter after its own runtime class name.
 */
namespace BrareTra.RALNOTEC.PerformanceMetrics {
	class AvgProcessJobTime : AveragePerformanceCounter {
		public override string Name => this.GetType().Name;
	}
}
