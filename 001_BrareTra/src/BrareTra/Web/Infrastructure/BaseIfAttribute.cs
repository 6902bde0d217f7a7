using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    ///  This is the base class from which all our conditional validation attributes are derived
    /// </summary>
    public abstract class BaseIfAttribute : ValidationAttribute, IClientValidatable
    {
        /// <summary>
        /// The condition is the value of the property named here, compared against _compareValues,
        /// with _negate recorded for derived rules.
        /// </summary>
        protected string _propertyToCheck;
        protected bool _negate;
        protected object[] _compareValues;

        /// <summary>
        /// Specify the name of an additional validation rule to associate with adapter
        /// </summary>
		protected abstract string ClientRuleName { get; }

        public BaseIfAttribute(string propertyToCheck, object[] comparisonValues, bool negate)
        {
            _propertyToCheck = propertyToCheck;
            _compareValues = comparisonValues;
            _negate = negate;
        }

        /// <summary>
        /// This is the method that is automatically called when the model that this attribute is specified within is validated
        /// in all our cases, we check the specified property against some condition (is empty etc.) conduct an appropriate check
        /// and return ValidationResult.Success or call ValidationResult with the appropriate error message (GetErrorMessage)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="validationContext"></param>
        /// <returns></returns>
        protected abstract override ValidationResult IsValid(object value, ValidationContext validationContext);

        /// <summary>
        /// The property the condition reads.
        /// </summary>
        protected string PropertyName
        {
            get { return _propertyToCheck; }
        }

        /// <summary>
        /// True when the condition holds: the property's value is one of the comparison values
        /// (or, negated, none of them).
        /// </summary>
        protected bool CheckDependentValue(Type objectType, object objectInstance)
        {
            var propertyValue = objectType.GetProperty(_propertyToCheck).GetValue(objectInstance, null);
            bool isInValues = _compareValues.Any(compareValue => compareValue == null ? propertyValue == null : compareValue.Equals(propertyValue));
            return _negate ? !isInValues : isInValues;
        }

        /// <summary>
        /// The named property must exist on the model. GetProperty returns null for an unknown
        /// name, and GetValue on that throws.
        /// </summary>
        protected bool IsPropertyValueInValues(ValidationContext validationContext)
        {
            var property = validationContext.ObjectInstance.GetType().GetProperty(_propertyToCheck);
            var propertyValue = property.GetValue(validationContext.ObjectInstance, null);

            // A null compare value matches only a null property value. Otherwise Equals of the
            // compare value's own type decides, so a boxed int 1 does not equal a long 1.
            return _compareValues
                .Any(compareValue => compareValue == null ? propertyValue == null : compareValue.Equals(propertyValue));
        }

        /// <summary>
        /// Add conditional attribute rule to client model
        /// </summary>
        /// <param name="metaData">Metadata.</param>
        /// <param name="context">Context.</param>
        public IEnumerable<ModelClientValidationRule> GetClientValidationRules(
            ModelMetadata metaData, ControllerContext context)
        {
            // Always yields exactly one rule. Its error text is formatted with an empty field
            // name.
            var rule = new ModelClientValidationRule
            {
                ErrorMessage = FormatErrorMessage(""),
                ValidationType = ClientRuleName
            };
            // The context must be a ViewContext. Otherwise the cast gives null and building the id
            // throws.
            rule.ValidationParameters["dependentproperty"] = BuildDependentPropertyId(metaData, context as ViewContext);
            rule.ValidationParameters["values"] = BuildValueList(_compareValues);
            AddAdditionalRuleParameters(rule, metaData, context);
            yield return rule;
        }

        /// <summary>
        /// Derived rules override this to add their own parameters after dependentproperty and
        /// values are set.
        /// </summary>
        protected virtual void AddAdditionalRuleParameters(ModelClientValidationRule rule, ModelMetadata metaData, ControllerContext context)
        {
        }

        protected string BuildValueList(object[] values)
        {
            var sb = new StringBuilder();

            // Null becomes the word null, and commas inside a value are escaped. For example,
            // {"a,b", null, 3} gives a\,b,null,3.
            foreach (var value in values)
                sb.Append((value == null ? "null" : value.ToString().Replace(",", "\\,"))).Append(",");

            // Drops the trailing separator. An empty array yields an empty string.
            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// GetFullHtmlFieldId adds the current template prefix, so a nested editor refers to the
        /// field as rendered, such as Parent_Field.
        /// </summary>
        protected string BuildDependentPropertyId(ModelMetadata metaData, ViewContext viewContext)
        {
            // build the ID of the property
             
            string depProp = viewContext.ViewData.TemplateInfo.GetFullHtmlFieldId(_propertyToCheck);


    
            return depProp;
        }
    }
}
