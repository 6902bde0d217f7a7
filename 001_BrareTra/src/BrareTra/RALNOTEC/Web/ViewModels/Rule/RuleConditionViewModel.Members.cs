namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Rules;

    /// <summary>
    /// The condition form's fields under the names the condition mappers (*ConditionMapper) give them.
    /// </summary>
    public partial class RuleConditionViewModel
    {
        public NorlaRiaOperatorType OperatorType { get { return Operator; } set { Operator = value; } }

        /// <summary>What the condition looks at, as its display text names it (the condition's name).</summary>
        public string ObserverName { get { return ConditionName; } set { ConditionName = value; } }

        public string DisplayText { get { return ConditionDisplayText; } set { ConditionDisplayText = value; } }

        /// <summary>
        /// The condition's value as text: the amount of a condition on a decimal (costs, units), else the number.
        /// </summary>
        public string ValueOne
        {
            get { return IsDecimal ? DecimalValueOne.ToString() : IntegerValueOne.ToString(); }
            set
            {
                if (IsDecimal)
                    DecimalValueOne = decimal.Parse(value);
                else
                    IntegerValueOne = int.Parse(value);
            }
        }

        private bool IsDecimal
        {
            get { return new RuleCondition { ConditionType = (int)ConditionType }.ToDerived() is RuleConditionImplNumeric<decimal>; }
        }

        public decimal? ThresholdTotalCost1 { get { return DecimalValueOne; } set { DecimalValueOne = value.GetValueOrDefault(); } }
        public decimal? ThresholdTotalCost2 { get { return DecimalValueTwo; } set { DecimalValueTwo = value.GetValueOrDefault(); } }
        public decimal? ThresholdTotalUnits1 { get { return DecimalValueOne; } set { DecimalValueOne = value.GetValueOrDefault(); } }
        public decimal? ThresholdTotalUnits2 { get { return DecimalValueTwo; } set { DecimalValueTwo = value.GetValueOrDefault(); } }
        public int? ThresholdTotalPages1 { get { return IntegerValueOne; } set { IntegerValueOne = value.GetValueOrDefault(); } }
        public int? ThresholdTotalPages2 { get { return IntegerValueTwo; } set { IntegerValueTwo = value.GetValueOrDefault(); } }
        public int? NumberOfPages { get { return IntegerValueOne; } set { IntegerValueOne = value.GetValueOrDefault(); } }
        public decimal? Value { get { return DecimalValueOne; } set { DecimalValueOne = value.GetValueOrDefault(); } }
        public decimal? AltValue { get { return DecimalValueTwo; } set { DecimalValueTwo = value.GetValueOrDefault(); } }
    }
}
