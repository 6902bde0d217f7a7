/*
 * Holds the duplex setting of a print job as one type string.
 */
namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
	public class Duplex
	{
		public string type { get; set; }
}
}
