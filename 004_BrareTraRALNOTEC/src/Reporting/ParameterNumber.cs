using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;
using BrareTra.RALNOTEC.Consts;
using BrareTra.RALNOTEC.BusinessLogic;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// A numeric report parameter with an optional range. MinValue or MaxValue counts as unset only
    /// when it is NaN.
    /// </summary>
    public class ParameterNumber : ReportParameter
    {
        private double _value;

        /// <summary>
        /// The numeric value.
        /// </summary>
        public double Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Defaults to 0, not NaN. Unless a caller sets it to NaN, the range check treats 0 as a
        /// real upper bound.
        /// </summary>
        private double _maxValue;

        /// <summary>
        /// The maximum numeric value allowed.
        /// </summary>
        public double MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        private double _minValue;

        /// <summary>
        /// The minimum numeric value allowed.
        /// </summary>
        public double MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        private bool _allowDecimal = false;

        /// <summary>
        /// A value indicatiing whether or not decimal values are permitted.
        /// </summary>
        public bool AllowDecimal
        {
            get { return _allowDecimal; }
            set { _allowDecimal = value; }
        }

        private double _default;

        /// <summary>
        /// The default value of this parameter.
        /// </summary>
        public double Default
        {
            get { return _default; }
            set { _default = value; }
        }

        /// <summary>
        /// Creates a copy of this parameter.
        /// </summary>
        /// <returns></returns>
        public override BrareTra.RALNOTEC.Models.ReportParameter Clone()
        {
            // Every property is a value type or a string, so a member-by-member copy leaves
            // nothing shared with the original.
            var newParameter = new ParameterNumber();
            newParameter.Name = this.Name;
            newParameter.Label = this.Label;
            newParameter.Type = this.Type;
            newParameter.ControlType = this.ControlType;
            newParameter.IsHidden = this.IsHidden;
            newParameter.Value = this.Value;
            newParameter.MinValue = this.MinValue;
            newParameter.MaxValue = this.MaxValue;
            newParameter.AllowDecimal = this.AllowDecimal;
            newParameter.Default = this.Default;

            return newParameter;
        }

        /// <summary>
        /// Generates a list of parameters
        /// </summary>
        /// <returns></returns>
        public override List<KeyValuePair<string, object>> GenerateParameterList()
        {
            List<KeyValuePair<string, object>> retval = new List<KeyValuePair<string, object>>();
            // Always returns exactly one pair, keyed by the parameter name and holding Value, not
            // Default.
            retval.Add(new KeyValuePair<string, object>(this.Name, this.Value));
            return retval;
        }

        /// <summary>
        /// Validates this numeric parameter.
        /// </summary>
        /// <returns></returns>
        public override ValidateResult Validate()
        {
            // Create a validation result
            var result = new ValidateResult();

            // Ensure value is not bogus
            if (Double.IsNaN(this.Value))
            {
                // A NaN Value means no value was given. Range checks are skipped, because any
                // comparison with NaN is false.
                result.AddError("value is missing", "Value", ValidationErrorType.MissingRequiredProperty);
                return result;
            }

            // If minvalue and maxvalue are set, make sure the are maxed correctly and the value is within min-max
            bool minValueIsSet = !Double.IsNaN(this.MinValue);
            bool maxValueIsSet = !Double.IsNaN(this.MaxValue);
            // Ensure value is within the acceptable range. Either bound may be set on its own, and
            // an unset bound is not checked. So with MinValue as NaN and MaxValue 10, a Value of 50
            // fails.
            bool valueIsLessThanMin = minValueIsSet && this.Value < this.MinValue;
            // With Min 1 and Max 10, a Value of 0 or 11 fails and a Value of 1 or 10 passes.
            // If MaxValue is NaN, only the lower bound applies.
            bool valueIsGreaterThanMax = maxValueIsSet && this.Value > this.MaxValue;
            if (valueIsLessThanMin || valueIsGreaterThanMax)
            {
                result.AddError("value is not within min-max range", "Value", ValidationErrorType.InvalidParameter);
                return result;
            }

            // Return the validation result
            return result;
        }
    }
}
