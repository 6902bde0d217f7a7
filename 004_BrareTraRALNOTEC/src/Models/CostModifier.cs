/*
 * Holds black-and-white and color cost adjustments and applies them to running totals passed by
 * reference. AddCostModifiers adds the two amounts as flat sums. AddPercentageModifiers first asks
 * DeterminePercentageModifier how to read them under ModifierType, then adds that share of each
 * cost. Both methods also add whatever they added to a third total, so the surcharge can be
 * reported separately. The enum is written to XML as an integer.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
	[Serializable]
	public class CostModifier
	{
		private decimal _bwModifier;

		private decimal _colorModifier;

		private PAModifierOption _modifierType;

		public decimal BWModifier
		{
			get
			{
				return this._bwModifier;
			}
			set
			{
				this._bwModifier = value;
			}
		}

		public decimal ColorModifier
		{
			get
			{
				return this._colorModifier;
			}
			set
			{
				this._colorModifier = value;
			}
		}

		[XmlIgnore]
		public PAModifierOption ModifierType
		{
			get
			{
				return this._modifierType;
			}
			set
			{
				this._modifierType = value;
			}
		}

		/// <summary>
		/// Carries ModifierType through XML as its integer value under the element name
		/// ModifierType, since the serializer ignores the enum property itself.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("ModifierType")]
		public int ModifierTypeSerialize
		{
			get
			{
				return (int)this.ModifierType;
			}
			set
			{
				this.ModifierType = (PAModifierOption)value;
			}
		}

		public CostModifier Clone()
		{
			return (CostModifier)base.MemberwiseClone();
		}

		public void AddCostModifiers(ref decimal bwCost, ref decimal colorCost, ref decimal addedCosts)
		{
			bwCost += this.BWModifier;
			colorCost += this.ColorModifier;
			addedCosts += this.BWModifier + this.ColorModifier;
		}

		public void AddPercentageModifiers(ref decimal bwCost, ref decimal colorCost, ref decimal addedCosts)
		{
			int bwPercent = 0;
			int colorPercent = 0;
			int jobPercent = 0;
			// Example with UnitPercentage, BWModifier 10.9 and ColorModifier 5: the percents
			// become 10 and 5, so bwCost 200 gains 20 and colorCost 80 gains 4, and addedCosts
			// grows by 24.
			this.DeterminePercentageModifier(this.ModifierType, ref bwPercent, ref colorPercent, ref jobPercent);
			decimal bwAdded = bwCost * (decimal)bwPercent / 100m;
			decimal colorAdded = colorCost * (decimal)colorPercent / 100m;
			bwCost += bwAdded;
			colorCost += colorAdded;
			addedCosts += bwAdded + colorAdded;
		}

		public void DeterminePercentageModifier(PAModifierOption percentageOption, ref int bwPercent, ref int colorPercent, ref int jobPercent)
		{
			// All three outputs are reset first, so any option other than the two handled leaves
			// every percent at zero; the int casts drop fractions toward zero.
			colorPercent = 0;
			bwPercent = 0;
			jobPercent = 0;
			switch (percentageOption)
			{
			case PAModifierOption.UnitPercentage:
				colorPercent = (int)this.ColorModifier;
				bwPercent = (int)this.BWModifier;
				break;
			default:
				if (percentageOption == PAModifierOption.AddedPercentage)
				{
					jobPercent = (int)this.BWModifier;
				}
				break;
			}
		}

		/// <summary>
		/// How the job pricing (JobCostDrivers.Calculate) applies this modifier: only an active
		/// one counts; its kind, what its amount is based on, and which cost it changes.
		/// </summary>
		public bool Active { get; set; }

		public CostModifierType CostType { get; set; }

		public CostModifierBase CalculateBase { get; set; }

		public CostModifierImpact ImpactCost { get; set; }

		public decimal PriceModifier { get; set; }

		public ValidateResult Validate()
		{
			ValidateResult validateResult = new ValidateResult();
			// Both bounds are inclusive; each failing modifier adds its own error named after its
			// property, so both can be reported at once.
			if (this.BWModifier < 0m || this.BWModifier > 127m)
				validateResult.AddError("Cost Modifier must be between 0 and 127.", "BWModifier");
			if (this.ColorModifier < 0m || this.ColorModifier > 127m)
				validateResult.AddError("Cost Modifier must be between 0 and 127.", "ColorModifier");
			return validateResult;
		}
	}
}
