/*
 * Holds one per-paper-size override of a price profile's black-and-white and color page costs,
 * keyed by PaperSizeId and the owning PriceProfileId, along with the overridden PaperSize itself;
 * Clone gives a copy whose OverriddenSize is a clone too.
 */
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
    public class PriceProfileSizeOverride
    {
		private int priceProfileIdField;

		private decimal bWPageCostField;

		private decimal colorPageCostField;

		private int paperSizeIdField;

		/// <summary>
		/// Set independently of PaperSizeId; nothing here keeps the two in step.
		/// </summary>
		private PaperSize overriddenSizeField;

        public int PriceProfileId
        {
            get
            {
                return this.priceProfileIdField;
            }
            set
            {
                this.priceProfileIdField = value;
            }
        }

        /// <summary>
        /// PriceProfile.Validate ignores an override whose black-and-white and color page costs are
        /// both zero.
        /// </summary>
        public decimal BWPageCost
        {
            get
            {
                return this.bWPageCostField;
            }
            set
            {
                this.bWPageCostField = value;
            }
        }

        public decimal ColorPageCost
        {
            get
            {
                return this.colorPageCostField;
            }
            set
            {
                this.colorPageCostField = value;
            }
        }

        public int PaperSizeId
        {
            get
            {
                return this.paperSizeIdField;
            }
            set
            {
                this.paperSizeIdField = value;
            }
        }

        public PaperSize OverriddenSize
        {
            get
            {
                return this.overriddenSizeField;
            }
            set
            {
                this.overriddenSizeField = value;
            }
        }

        /// <summary>
        /// OverriddenSize is cloned through PaperSize.Clone when present, so a null size stays
        /// null.
        /// </summary>
        public PriceProfileSizeOverride Clone() => new PriceProfileSizeOverride
        {
            PaperSizeId   = PaperSizeId,
            PriceProfileId = PriceProfileId,
            BWPageCost    = BWPageCost,
            ColorPageCost = ColorPageCost,
            OverriddenSize = OverriddenSize?.Clone()
        };
    }
}
