/*
 * Wraps the print settings with a version string for one job.
 */
namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
	public class PrintJobParameters
	{
		public Print print { get; set; }
        public string version { get; set; }
	}
}
