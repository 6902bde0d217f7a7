using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// CostModifier is used to add custom cost rules for BW, Color and Added Costs.
    /// </summary>
    [Serializable()]
    public class CostModifier
    {
        private decimal _percentBw;
        private decimal _percentColor;
        private PAModifierOption _costModifierType;
        static CostModifier _default;

        /// <summary>
        /// Default CostModifier
        /// </summary>
        public CostModifier()
        {
            
        }

        /// <summary>
        /// The percent to change BW cost
        /// Default is 0%.
        /// </summary>
        public decimal BWModifier
        {
            get { return _percentBw; }
            set { _percentBw = value; }
        }

        /// <summary>
        /// The percent to change Color Cost
        /// Default is 0%.
        /// </summary>
        public decimal ColorModifier
        {
            get { return _percentColor; }
            set { _percentColor = value; }
        }

        /// <summary>
        /// Determines whether the values are added as a percentage or a budgetary cost
        /// </summary>
        [XmlIgnore()]
        public PAModifierOption ModifierType
        {
            get { return _costModifierType; }
            set { _costModifierType = value; }
        }

        /// <summary>
        /// Determines whether the values are added as a percentage or a budgetary cost
        /// </summary>
        [XmlElement("ModifierType")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int ModifierTypeSerialize
        {
            // The enum is written to XML as its integer value. Any integer read back is cast
            // without checking, so values outside the enum survive a round trip.
            get { return (int)_costModifierType; }
            set { _costModifierType = (PAModifierOption)value; }
        }

        public CostModifier Clone()
        {
            // This is a shallow copy, but every field is a value type, so the clone shares no
            // state with the original.
            return (CostModifier)(this.MemberwiseClone());
        }

        /// <summary>
        /// Determines the Cost Fixed Modifier (Budgetary values) that are added to the running total.
        /// </summary>
        /// <param name="bwCost"></param>
        /// <param name="colorCost"></param>
        /// <param name="addedCosts"></param>
        public void AddCostModifiers(ref decimal bwCost, ref decimal colorCost, ref decimal addedCosts)
        {
            // Fixed modifiers are added as plain amounts, so a BW value of 2 turns a BW cost of 10
            // into 12. The added-costs argument is accepted but never changed.
            if (_costModifierType == PAModifierOption.Fixed)
            {
                bwCost += _percentBw;
                colorCost += _percentColor;
            }
        }

        /// <summary>
        /// Determines the Percentage Cost Modifiers that are added to the running total.
        /// </summary>
        /// <param name="bwCost"></param>
        /// <param name="colorCost"></param>
        /// <param name="addedCosts"></param>
        public void AddPercentageModifiers(ref decimal bwCost, ref decimal colorCost, ref decimal addedCosts)
        {
            int percentBw = 0;
            int percentColor = 0;
            int percentJob = 0;

            // Percentage rules apply only when at least one modifier is not zero; a negative
            // percentage reduces its cost.
            if (_costModifierType == PAModifierOption.Percentage && 
                (_percentBw != 0 || _percentColor != 0))
            {
                // Determine which field to modify - Empty fields should not be modified even if the CostModifier is enabled
                DeterminePercentageModifier(PAPercentageModifierOption.Both, ref percentBw, ref percentColor, ref percentJob);

                // Both flags are set, and an empty field's percentage of 0 leaves its cost as it
                // is. ToWholeNumber and ToPercent are extension helpers whose rounding is not shown.
                bwCost += ((bwCost * _percentBw.ToWholeNumber()) * percentBw).ToPercent();
                colorCost += ((colorCost * _percentColor.ToWholeNumber()) * percentColor).ToPercent();
            }
        }

        /// <summary>
        /// Determines whether field the percentage modifier is applied to based on what was last modified.
        /// </summary>
        /// <param name="percentageOption"></param>
        /// <param name="bwPercent"></param>
        /// <param name="colorPercent"></param>
        /// <param name="jobPercent"></param>
        public void DeterminePercentageModifier(PAPercentageModifierOption percentageOption,
                                                    ref int bwPercent, ref int colorPercent, ref int jobPercent)
        {
            // Each call only sets flags to 1 and never clears them. Callers must pass zeroed
            // values to get a single selection.
            switch (percentageOption)
            {
                case PAPercentageModifierOption.BW:
                    bwPercent = 1;
                    break;
                case PAPercentageModifierOption.Color:
                    colorPercent = 1;
                    break;
                case PAPercentageModifierOption.Both:
                    bwPercent = 1;
                    colorPercent = 1;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Validate the cost modifier
        /// </summary>
        /// <returns></returns>
        public ValidateResult Validate()
        {
            var retVal = new ValidateResult();
            var sb = new StringBuilder();

            switch (_costModifierType)
            {
                case PAModifierOption.Percentage:
                    // The range is only enforced for percentage rules. Fixed amounts accept any
                    // value, including negative ones.
                    if (_percentBw < -100 || _percentBw > 100)
                        sb.AppendLine(string.Format(ResourceHelper.GetResourceStringValue("ValidationRangeBetween", "{0} must be between {1} and {2}."),
                            ResourceHelper.GetResourceStringValue(new BWCost()),
                            ResourceHelper.GetResourceStringValue(new BWCost().PercentageRange.Minimum),
                            ResourceHelper.GetResourceStringValue(new BWCost().PercentageRange.Maximum)));

                    if (_percentColor < -100 || _percentColor > 100)
                        sb.AppendLine(string.Format(ResourceHelper.GetResourceStringValue("ValidationRangeBetween", "{0} must be between {1} and {2}."),
                            ResourceHelper.GetResourceStringValue(new ColorCost()),
                            ResourceHelper.GetResourceStringValue(new ColorCost().PercentageRange.Minimum),
                            ResourceHelper.GetResourceStringValue(new ColorCost().PercentageRange.Maximum)));
                    break;
                default:                    
                    break;
            }

            // The message text decides the outcome, so any range failure marks the result Invalid
            // and carries every collected line.
            if (string.IsNullOrEmpty(sb.ToString()))
                retVal.Success = ValidateStatus.Success;
            else
            {
                retVal.Success = ValidateStatus.Invalid;
                retVal.ResultMessage = sb.ToString();
            }

            return retVal;
        }
    }
}
