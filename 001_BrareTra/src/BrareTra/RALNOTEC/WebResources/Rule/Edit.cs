namespace BrareTra.RALNOTEC.WebResources.Rule
{
    /// <summary>
    /// Messages of the rule form (RuleViewModel's and RuleConditionViewModel's validation attributes).
    /// </summary>
    public class Edit
    {
        internal Edit() { }

        public static string RuleNameError { get { return "A rule name is required."; } }

        public static string ConditionDecimalValueRangeError { get { return "The value must be between 0 and 99999.99."; } }

        public static string ConditionIntegerValueRangeError { get { return "The value must be between 0 and 99999."; } }
    }
}
