/*
 * Holds the color setting of a print job as one type string.
 */
namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
	public class Color
	{
		public string type { get; set; }
	}
}
