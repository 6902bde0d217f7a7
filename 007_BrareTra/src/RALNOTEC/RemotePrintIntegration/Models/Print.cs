/*
 * Groups five job settings; SpoolEntry reads its color, duplex and media size.
 */
namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
	public class Print
	{
		public Color color { get; set; }
		public Copies copies { get; set; }
		public Duplex duplex { get; set; }
		public MediaSize media_size { get; set; }
		public PageOrientation page_orientation { get; set; }
	}
}
