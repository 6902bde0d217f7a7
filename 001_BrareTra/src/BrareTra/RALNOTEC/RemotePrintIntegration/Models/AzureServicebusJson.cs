/*
 * Plain property bags whose lowercase, underscored names follow the keys of a JSON print ticket,
 * nested under Print. Each setting sits in its own small wrapper object, so readers go two levels
 * deep to reach a value.
 */
using System.Web;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
    public class Color
    {
        public string type { get; set; }
    }

    public class Copies
    {
        public int copies { get; set; }
    }

    public class Duplex
    {
        public string type { get; set; }
    }

    public class MediaSize
    {
        /// <summary>
        /// Sizes are whole microns; nothing here checks their range.
        /// </summary>
        public int height_microns { get; set; }
        public int width_microns { get; set; }
    }

    public class PageOrientation
    {
        public string type { get; set; }
    }

    public class Print
    {
        public Color color { get; set; }
        public Copies copies { get; set; }
        public Duplex duplex { get; set; }
        public MediaSize media_size { get; set; }
        public PageOrientation page_orientation { get; set; }
    }
}
