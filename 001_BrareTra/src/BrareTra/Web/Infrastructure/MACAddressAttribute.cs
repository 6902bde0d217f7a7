/*
 * Declares a property-level MAC-address validation attribute for both server and MVC client
 * validation; as written, it accepts every value and emits no client rules.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.Web.Infrastructure
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class MACAddressAttribute : ValidationAttribute, System.Web.Mvc.IClientValidatable
    {
        public override bool IsValid(object value)
        {
            // Returns true for any object, null included.
            return true;
        }

        // optional to override this method
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Null is the ValidationResult for success, which matches the boolean overload.
            return null;
        }

        public IEnumerable<System.Web.Mvc.ModelClientValidationRule> GetClientValidationRules(System.Web.Mvc.ModelMetadata metaData, System.Web.Mvc.ControllerContext context)
        {
            return new System.Web.Mvc.ModelClientValidationRule[0];
        }
    }
}
