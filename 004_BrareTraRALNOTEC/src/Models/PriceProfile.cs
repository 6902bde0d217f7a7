/*
 * Holds one pricing profile: black-and-white and color unit costs, a price option, a job type,
 * optional per-paper-size overrides, and unmapped copier-terminal settings. Validate checks the
 * unit costs against the overrides, and Valid returns its result. Clone copies the persisted
 * properties and gives the copy its own list of cloned overrides.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
    public class PriceProfile : IModelValidate
    {
		private int priceProfileIdField;

		private PAPriceOption priceOptionField;

		private decimal bWUnitCostField;

		private decimal colorUnitCostField;

		private PAJobType jobTypeField;

		/// <summary>
		/// May be null; Validate then checks no overrides, and Clone keeps null.
		/// </summary>
		private List<PriceProfileSizeOverride> sizeOverridesField;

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

        public PAPriceOption PriceOption
        {
            get
            {
                return this.priceOptionField;
            }
            set
            {
                this.priceOptionField = value;
            }
        }

        public decimal BWUnitCost
        {
            get
            {
                return this.bWUnitCostField;
            }
            set
            {
                this.bWUnitCostField = value;
            }
        }

        public decimal ColorUnitCost
        {
            get
            {
                return this.colorUnitCostField;
            }
            set
            {
                this.colorUnitCostField = value;
            }
        }

        public PAJobType JobType
        {
            get
            {
                return this.jobTypeField;
            }
            set
            {
                this.jobTypeField = value;
            }
        }

        public List<PriceProfileSizeOverride> SizeOverrides
        {
			get
			{
				return this.sizeOverridesField;
			}
			set
			{
				this.sizeOverridesField = value;
			}
        }

		// A network copier audit terminal's pricing (NCAActivity): the rates are the unit costs; the input pin that
		// counts each kind of copy, the sheets allowed per job, whether copying goes on past them, and the profile's limits
		// (no columns of table PriceProfile).
		[XmlIgnore, NotMapped]
		public decimal BWRate { get { return BWUnitCost; } set { BWUnitCost = value; } }
		/// <summary>
		/// XmlIgnore leaves the rates out of XML, where the same values already go out through
		/// BWUnitCost and ColorUnitCost.
		/// </summary>
		[XmlIgnore, NotMapped]
		public decimal ColorRate { get { return ColorUnitCost; } set { ColorUnitCost = value; } }
		/// <summary>
		/// Unlike the rates, the pins, sheet limits, overage flags and Limits carry no XmlIgnore,
		/// so they still take part in XML serialization though no column backs them; Limits is null
		/// until set.
		/// </summary>
		[NotMapped] public int BWPin { get; set; }
		[NotMapped] public int ColorPin { get; set; }
		[NotMapped] public int BWSheetLimit { get; set; }
		[NotMapped] public int ColorSheetLimit { get; set; }
		[NotMapped] public bool BWOveragePrint { get; set; }
		[NotMapped] public bool ColorOveragePrint { get; set; }
		[NotMapped] public List<Limit> Limits { get; set; }

		/// <summary>The terminal's pricing is valid as the profile is (Validate).</summary>
		public ValidateResult Valid()
		{
			return Validate();
		}

		public ValidateResult Validate()
		{
			// hasUnitCost is false only when both costs are zero, and then both flags are true, so
			// each flag is false only for a negative cost.
			bool hasUnitCost = this.BWUnitCost != decimal.Zero || this.ColorUnitCost != decimal.Zero;
			bool bwUnitCostValid = !hasUnitCost || this.BWUnitCost >= decimal.Zero;
			bool colorUnitCostValid = !hasUnitCost || this.ColorUnitCost >= decimal.Zero;
			ValidateResult result;
			bool hasOverrides = false;
			bool overridesValid = true;
			if (this.SizeOverrides != null)
			{
				// Only overrides with a nonzero page cost are checked: a nonzero unit cost allows
				// any non-negative override page cost, a zero unit cost demands a zero one.
				foreach (PriceProfileSizeOverride sizeOverride in 
					from so in this.SizeOverrides
					where so.BWPageCost != decimal.Zero || so.ColorPageCost != decimal.Zero
					select so)
				{
					hasOverrides = true;
					if (this.BWUnitCost != decimal.Zero)
					{
						overridesValid = (overridesValid && sizeOverride.BWPageCost >= decimal.Zero);
					}
					else
					{
						overridesValid = (overridesValid && sizeOverride.BWPageCost == decimal.Zero);
					}
					if (this.ColorUnitCost != decimal.Zero)
					{
						overridesValid = (overridesValid && sizeOverride.ColorPageCost >= decimal.Zero);
					}
					else
					{
						overridesValid = (overridesValid && sizeOverride.ColorPageCost == decimal.Zero);
					}
					// Stops at the first failing override. overridesValid stays false from then on.
					if (!overridesValid)
					{
						break;
					}
				}
			}
			// A negative unit cost fails only when no override was counted or one failed. Example:
			// BWUnitCost -1, ColorUnitCost 0, one override BW 0.05 and Color 0: 0.05 >= 0 and 0 ==
			// 0 pass, so the result is valid. A failing override with non-negative unit costs
			// still gives valid. BW is checked first, so with both costs negative its message
			// wins.
			if (!bwUnitCostValid && hasUnitCost && (!hasOverrides || !overridesValid))
			{
				result = new ValidateResult(false, "Invalid BW page cost");
			}
			else
			{
				if (!colorUnitCostValid && hasUnitCost && (!hasOverrides || !overridesValid))
				{
					result = new ValidateResult(false, "Invalid color page cost");
				}
				else
				{
					result = new ValidateResult(true);
				}
			}
			return result;
		}

        /// <summary>
        /// Pins, sheet limits, overage flags and Limits are not copied and keep their defaults; the
        /// rates follow the copied unit costs.
        /// </summary>
        public PriceProfile Clone()
        {
            return new PriceProfile
            {
                PriceProfileId     = this.PriceProfileId,
                PriceOption        = this.PriceOption,
                JobType            = this.JobType,
                BWUnitCost         = this.BWUnitCost,
                ColorUnitCost      = this.ColorUnitCost,
                SizeOverrides      = this.SizeOverrides?.Select(so => so.Clone()).ToList()
            };
        }

    }
}
