/*
 * Holds the page orientation of a print job as one type string.
 */
namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
	public class PageOrientation
	{
		public string type { get; set; }
	}
}
