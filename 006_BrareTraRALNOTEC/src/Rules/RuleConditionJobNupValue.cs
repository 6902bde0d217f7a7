using System;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition that is met when a job's NUP value is/is not/is greater than/is less than/
    /// is less than or equal to/is greater than or equal to a certain number.
    /// </summary>
    public class RuleConditionJobNupValue : RuleConditionImplNumeric<Int32>
    {
        /// <summary>
        /// Creates a new instance of RuleConditionJobNupValue.
        /// </summary>
        public RuleConditionJobNupValue()
            : base()
        { 
            // The value starts as Default (-1), meaning the driver default. This is outside the 1
            // to 1024 range, so Validate checks it differently.
            OperatorValueDecimal = ValidNums.Default;
        }

        /// <summary>
        /// Evaluates whether this rule criterion is met by the passed-in criteria.
        /// </summary>
        /// <param name="criteria">The criteria by which to resolve this criterion.</param>
        /// <returns>True if this rule criterion is met by the criteria.</returns>
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // The stored value is normalized before comparing; Default (-1) is compared as stored.
            NormalizeValueToUseWithOperator();

            // JobNupValue is compared with any numeric operator, including greater-than and
            // less-than.
            var operand = criteria.JobNupValue;

            return EvaluateInternal(operand);
        }

        /// <summary>
        /// Gets the earliest job processing stage by which the criterion  has all of the 
        /// information it needs to be completely evaluated.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage
        {
            // The n-up value is evaluated only from Pass2Impression onward, so earlier stages must
            // not settle this condition.
            get { return PAJobProcessingStage.Pass2Impression; }
        }

        /// <summary>
        /// Validates the condition's internal state and any data that is intended to be
        /// passed to InputParams to ensure it is valid.
        /// </summary>
        /// <returns>A result noting the first validation error encountered, or null if
        /// no validation error.</returns>
        public override ValidateResult Validate()
        {
            // The first error found wins, and the base checks run only when the n-up checks pass.
            ValidateResult result = null;

                // Nup numbering must make sense. 
                // Set to the default if the driver default is to be used.
                if (OperatorValueDecimal != ValidNums.Default)
                {
                    // Only an explicit value is range-checked. For example, 0 or 2000 fails, while
                    // 4 passes within 1 to 1024.
                    Int32 value = NormalizeValueToInt();

                    result = ValidateNumeric(value, ValidNums.Min, ValidNums.Max);
                }
                else  //Insure driver is set to default when this value is default.
                {
                    // When the value is Default, the driver for DeviceId must itself be set to its
                    // default n-up instead of passing a range check.
                    result = driverSpecificSetup.ValidateNupValueIsDriverDefault(DeviceId);
                }

                // Base validation runs only when the n-up specific checks have returned no error.
                if (result == null)
                    result = base.Validate();

            return result;
        }

        #region Internal Criteria-Specific Data Storage.

        /// <summary>
        /// Specifies the valid values that the Nup value can use.
        /// </summary>
        private class ValidNums
        {
            /// <summary>
            /// Min and Max are inclusive bounds passed to ValidateNumeric.
            /// </summary>
            public const Int32 Min = 1;
            public const Int32 Max = 1024;
            /// <summary>
            /// -1 is a sentinel meaning "use the driver default" and must stay outside the Min to
            /// Max range.
            /// </summary>
            public const Int32 Default = -1;
        }
        #endregion

    }
}
