/*
 * Describes one paper size by name, by an integer height and width measured in PageUnits, and by a
 * bit-pattern string. Its fields are plain storage with no checks.
 */
using BrareTra.RALNOTEC.ActivityServices.Services.CopyAuditLists;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.CopyAuditModels
{
    public class SidePulsePageSize
    {
        private string paperSize = default(string); public string PaperSize { get { return paperSize; } set { paperSize = value; } }
        /// <summary>
        /// Height and Width are whole numbers, so what they mean depends on the unit chosen in
        /// PageUnits.
        /// </summary>
        private int height = default(int); public int Height { get { return height; } set { height = value; } }
        private int width = default(int); public int Width { get { return width; } set { width = value; } }
        private PAPaperSizeUnits pageUnits = default(PAPaperSizeUnits); public PAPaperSizeUnits PageUnits { get { return pageUnits; } set { pageUnits = value; } }
        private string bitRepresentation = default(string); public string BitRepresentation { get { return bitRepresentation; } set { bitRepresentation = value; } }
        /// <summary>
        /// Read-only and always returns null, whatever the other fields hold.
        /// </summary>
        public string ByteRepresentation { get { return default(string); } }
    }
}
