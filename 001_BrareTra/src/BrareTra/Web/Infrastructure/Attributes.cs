using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

/// <summary>
/// Custom Validation Attributes for ASP.NET MVC
/// </summary>
namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Required Validation Attribute that is triggered
    /// only if the dependent condition is met.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple=true)]
    public class RequiredIfAttribute : BaseIfAttribute
    {
        public RequiredIfAttribute(string propertyToCheck, object comparisonValue, bool negate = false)
            : base(propertyToCheck, new[] { comparisonValue }, negate)
        {
        }

        protected override string ClientRuleName
        {
            get { return "requiredif"; }
        }

        /// <summary>
        /// This defaults to false, so an empty string fails the requirement unless the attribute
        /// sets it to true.
        /// </summary>
        private bool AllowEmptyStringsValue = false;

        /// <summary>
        /// If true empty strings are valid
        /// </summary>
        public bool AllowEmptyStrings
        {
            get { return AllowEmptyStringsValue; }

            set
            {
                AllowEmptyStringsValue = value;
            }
        }

        /// <summary>
        /// Validates the value on the server.
        /// Returns ValidationResult.Success if the field is valid.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="validationContext"></param>
        /// <returns></returns>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // When the dependent condition does not hold, the field is valid whatever its value,
            // including null.
            if (!CheckDependentValue(validationContext.ObjectType, validationContext.ObjectInstance))
                return ValidationResult.Success;

            if (IsValueEmpty(value))
                return new ValidationResult(FormatErrorMessage(validationContext.DisplayName), new[] { validationContext.MemberName });
            
            return ValidationResult.Success;
        }

        protected bool IsValueEmpty(object value)
        {
            if (value == null)
                return true;

            if (value is string)
            {
                // Only null or "" counts as empty here. A whitespace-only string such as "  " is
                // never empty, even when AllowEmptyStrings is false.
                if (!AllowEmptyStrings && string.IsNullOrEmpty(value as string))
                    return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Validation Attribute that requires at least one of the
    /// flags belonging to this property to be set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class RequireFlagsAttribute : ValidationAttribute, IClientValidatable
    {
        public RequireFlagsAttribute()
        {
        }

        /// <summary>
        /// Validates the value on the server.
        /// Returns ValidationResult.Success if the field is valid.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="validationContext"></param>
        /// <returns></returns>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var name = validationContext.DisplayName;

            // A fresh RequiredAttribute with default settings rejects null, empty and
            // whitespace-only strings, and accepts any other non-null value. Only its pass or fail
            // outcome is used, and the error text comes from this attribute's own message.
            var requiredAttrib = new RequiredAttribute();
            var requiredResult = requiredAttrib.GetValidationResult(value, validationContext);

            if (requiredResult != ValidationResult.Success)
            {
                return new ValidationResult(FormatErrorMessage(name), new[] { validationContext.MemberName });
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Inject attributes for client side validation
        /// </summary>
        /// <param name="metaData"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public IEnumerable<ModelClientValidationRule> GetClientValidationRules(ModelMetadata metaData, ControllerContext context)
        {
            var rule = new ModelClientValidationRule();
            rule.ValidationType = "requireflags";
            // The client receives the property name joined with FlagPrefix. For example, a
            // property "Options" with the default prefix gives "OptionsFlag", and the script uses
            // that name to find the flag fields.
            rule.ValidationParameters.Add("name", metaData.PropertyName + FlagPrefix);
            yield return rule;
        }

        /// <summary>
        /// The default prefix is "Flag". The client rule names the fields to check by appending
        /// this prefix to the property name.
        /// </summary>
        private string FlagPrefixValue = "Flag";

        /// <summary>
        /// The flags that are suffixed from the name of this property to indicate which 
        /// fields to check e.g. if FlagPrefix = "FlagMask" then it checks for fields with the name 
        /// "FlagMaskAcLeft", "FlagMaskCounterType", etc
        /// </summary>
        public string FlagPrefix
        {
            get { return FlagPrefixValue; }
            set
            {
                FlagPrefixValue = value;
            }
        }
    }

    /// <summary>
    /// Validation Attribute that requires at least one of the
    /// flags belonging to this property to be set, but only
    /// if the dependent condition is met.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class RequireFlagsIfAttribute : BaseIfAttribute
    {
        public RequireFlagsIfAttribute(string propertyToCheck, object comparisonValue, bool negate)
            : base(propertyToCheck, new[] { comparisonValue }, negate)
        {
        }

        /// <summary>
        /// Validates the value on the server.
        /// Returns ValidationResult.Success if the field is valid.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="validationContext"></param>
        /// <returns></returns>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (!CheckDependentValue(validationContext.ObjectType, validationContext.ObjectInstance))
                return ValidationResult.Success;

            // The message is formatted with PropertyName rather than the member's display name.
            var name = PropertyName;

            var requiredAttrib = new RequiredAttribute();
            // The same whitespace rule as RequireFlagsAttribute applies here, but only once the
            // dependent condition holds.
            var requiredResult = requiredAttrib.GetValidationResult(value, validationContext);

            if (requiredResult != ValidationResult.Success)
            {
                return new ValidationResult(FormatErrorMessage(name), new[] { validationContext.MemberName });
            }

            return ValidationResult.Success;
       }

        /// <summary>
        /// Inject attributes for client side validation
        /// </summary>
        /// <param name="metaData"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override void AddAdditionalRuleParameters(ModelClientValidationRule rule, ModelMetadata metaData, ControllerContext context)
        {
            // The base rule's parameters are extended with the flag field name, built the same way
            // as in RequireFlagsAttribute. The default prefix here is "EnumFlags", so "Options"
            // becomes "OptionsEnumFlags".
            rule.ValidationParameters.Add("name", metaData.PropertyName + FlagPrefix);
        }

        protected override string ClientRuleName
        {
            get { return "requireflagsif"; }
        }

        private string FlagPrefixValue = "EnumFlags";

        /// <summary>
        /// The flags that are suffixed from the name of this property to indicate which 
        /// fields to check e.g. if FlagPrefix = "FlagMask" then it checks for fields with the name 
        /// "FlagMaskAcLeft", "FlagMaskCounterType", etc
        /// </summary>
        public string FlagPrefix
        {
            get { return FlagPrefixValue; }
            set
            {
                FlagPrefixValue = value;
            }
        }
    }

    /// <summary>
    /// Range Validation Attribute that is triggered
    /// only if the dependent condition is met.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class RangeIfAttribute : BaseIfAttribute
    {
        private int min;
        private int max;

        public RangeIfAttribute(string propertyToCheck, object comparisonValue, int min, int max, bool negate)
            : base(propertyToCheck, new[] { comparisonValue }, negate)
        {
            this.min = min;
            this.max = max;
        }

        protected override string ClientRuleName
        {
            get { return "rangeif"; }
        }

        /// <summary>
        /// Inject attributes for client side validation
        /// </summary>
        /// <param name="metaData"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override void AddAdditionalRuleParameters(ModelClientValidationRule rule, ModelMetadata metaData, ControllerContext context)
        {
        }

        /// <summary>
        /// Validates the value on the server.
        /// Returns ValidationResult.Success if the field is valid.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="validationContext"></param>
        /// <returns></returns>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (!CheckDependentValue(validationContext.ObjectType, validationContext.ObjectInstance))
                return ValidationResult.Success;

            var name = PropertyName;

            // The value is unboxed directly, so it must be a boxed int. A null or any other type
            // throws instead of producing a validation result.
            if (!IsValueInRange((int)value))
            {
                return new ValidationResult(FormatErrorMessage(name), new[] { validationContext.MemberName });
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Checks whether the value is valid.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected bool IsValueInRange(int value)
        {
            // Both ends are inclusive. With a min of 1 and a max of 10, the values 1 and 10 pass
            // and 11 fails.
            return value >= min && value <= max;
        }
    }

    /// <summary>
    /// Range Validation Attribute that checks a value
    /// as an integer or as a decimal number.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class RangeWithTypeAttribute : ValidationAttribute, IClientValidatable
    {
        private object MinRangeValue;
        private object MaxRangeValue;

        private bool AsIntegerValue = false;
        private bool AllowNullValue = false;

        /// <summary>
        /// The bounds are stored as object because attribute arguments can be int, double or string
        /// constants. Which bound types work depends on the branch: decimal mode converts them with
        /// Convert.ToDecimal.
        /// </summary>
        public RangeWithTypeAttribute(object minRange, object maxRange, bool asInt = false, bool allowNull = false)
        {
            MinRangeValue = minRange;
            MaxRangeValue = maxRange;
            AsIntegerValue = asInt;
            AllowNullValue = allowNull;
        }

        /// <summary>
        /// Inject attributes for client side validation
        /// </summary>
        /// <param name="metaData"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public IEnumerable<ModelClientValidationRule> GetClientValidationRules(ModelMetadata metaData, ControllerContext context)
        {
            var rule = new ModelClientValidationRule();
         
            rule.ValidationType = "rangewithtype";
            // The unformatted message string is sent, so any placeholder in it reaches the browser
            // unfilled.
            rule.ErrorMessage = this.ErrorMessageString;

            // The bounds and flags are passed to the client as they are, so the browser applies
            // the same inclusive range and null handling.
            rule.ValidationParameters.Add("maxrange", MaxRange);
            rule.ValidationParameters.Add("minrange", MinRange);
            rule.ValidationParameters.Add("asinteger", AsInteger);
            rule.ValidationParameters.Add("allownull", AllowNull);
            yield return rule;
        }

        /// <summary>
        /// Validates the value on the server.
        /// Returns ValidationResult.Success if the field is valid.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="validationContext"></param>
        /// <returns></returns>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Having neither bound set is a configuration error, so it throws rather than
            // returning a validation failure. If only one bound is null, the decimal branch treats
            // it as 0, because Convert.ToDecimal(null) returns 0. For example, MinRange null and
            // MaxRange 5 checks against 0 to 5.
            if (MinRange == null && MaxRange == null)
            {
                throw new ArgumentException("Attribute doesn't have a Min or a Max Value to check for.");
            }
            try
            {
                // A null value skips the numeric parsing entirely. It either passes or fails
                // depending only on AllowNull.
                if (value == null)
                {
                    if (AllowNull)
                        return ValidationResult.Success;

                    // The null message is built from MinRange and MaxRange, which return the same
                    // stored bounds as the other messages.
                    return new ValidationResult("Value has to be between " + MinRange + " and " + MaxRange + ".", new[] { validationContext.MemberName });
                }
                if (AsInteger)
                {
                    // allow a number of different types of int's
                    double objVal = 0;
                    // The integer mode parses through double, so a value that is not an int, such
                    // as a long or a string, can still be compared.
                    if (double.TryParse(value.ToString(), out objVal))
                    {
                        if (objVal < (MinRangeValue as int?) || objVal > (MaxRangeValue as int?))
                        {
                            return new ValidationResult("Value has to be between " + MinRangeValue + " and " + MaxRangeValue + ".", new[] { validationContext.MemberName });
                        }
                    }
                    else
                        return new ValidationResult("Value is not numeric.", new[] { validationContext.MemberName });
                }
                else
                {
                    // explicitly try decimal to avoid false accidental parses
                    decimal val;
                    // Both ToString and decimal.TryParse use the current culture, so the decimal
                    // separator a value must use follows the server's culture. A value that does
                    // not parse is reported as not numeric before the range is checked.
                    if (!decimal.TryParse(value.ToString(), out val))
                        return new ValidationResult("Value is not numeric.", new[] { validationContext.MemberName });

                    // Both bounds are inclusive. With a range of 0.5 to 2, the values 0.5 and 2
                    // pass and 2.01 fails.
                    if (val < Convert.ToDecimal(MinRangeValue) || val > Convert.ToDecimal(MaxRangeValue))
                    {
                        return new ValidationResult("Value has to be between " + MinRangeValue + " and " + MaxRangeValue + ".", new[] { validationContext.MemberName });
                    }
                }
            }
            catch
            {
                throw new ArgumentException("Couldn't cast one or more values to their appropriate types.");
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// The maximum value of the range.
        /// </summary>
        public object MaxRange
        {
            set
            {
                MaxRangeValue = value;
            }
            get { return MaxRangeValue; }
        }

        /// <summary>
        /// The minimum value of the range.
        /// </summary>
        public object MinRange
        {
            get { return MinRangeValue; }
            set
            {
                MinRangeValue = value;
            }
        }

        /// <summary>
        /// Allows ints to be validated
        /// </summary>
        public bool AsInteger
        {
            get { return AsIntegerValue; }
            set
            {
                AsIntegerValue = value;
            }
        }

        /// <summary>
        /// If true a null value is fine.
        /// </summary>
        public bool AllowNull
        {
            get { return AllowNullValue; }

            set
            {
                AllowNullValue = value;
            }
        }
    }
}
