/*
 * Holds the number of copies requested for a print job.
 */
namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
	public class Copies
	{
		public int copies { get; set; }
	}
}
