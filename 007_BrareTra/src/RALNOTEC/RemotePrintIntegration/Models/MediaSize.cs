/*
 * Holds a media size as integer height and width in microns.
 */
namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
	public class MediaSize
	{
		public int height_microns { get; set; }
		public int width_microns { get; set; }
	}
}
