/*
 * Declares a property validation attribute that names another property to compare against and has
 * an AllowEquality option, and it plugs into MVC client validation. AllowMultiple permits several
 * of these on one property. As written, validation always succeeds, no client rules are emitted,
 * and the helper methods return null or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Web;

using System.ComponentModel.DataAnnotations;
using System.Collections;
using System.Linq.Expressions;

namespace BrareTra.Web.Infrastructure
{
    [AttributeUsageAttribute(AttributeTargets.Property, AllowMultiple = true)]
    public class LessThanAttribute : System.ComponentModel.DataAnnotations.ValidationAttribute, System.Web.Mvc.IClientValidatable
    {
        private string _otherProperty;
        private bool _allowEquality;

        private readonly Type[] _typesSupportingComparison = { typeof(int), typeof(string), typeof(DateTime) };

        public LessThanAttribute(string otherProperty)
        {
            _otherProperty = otherProperty;
        }

        public string OtherProperty
        {
            get { return _otherProperty; }
            set { _otherProperty = value; }
        }

        public bool AllowEquality
        {
            get { return true; }
            set { _allowEquality = value; }
        }       

        protected override ValidationResult IsValid(object firstValue, ValidationContext validationContext)
        {           
            // A null result tells the DataAnnotations validator the value is valid, so the
            // property passes whatever firstValue holds.
            return null;
        }


        /// Support for client-side validation
        public IEnumerable<System.Web.Mvc.ModelClientValidationRule> GetClientValidationRules(System.Web.Mvc.ModelMetadata metadata, System.Web.Mvc.ControllerContext context)
        {
            // A zero-length array gives MVC no client rules to render for this property.
            return new System.Web.Mvc.ModelClientValidationRule[0];
        }


        protected IComparable GetSecondComparable(ValidationContext validationContext)
        {
            return null;
        }

        private string GetOtherPropertyPrettyName(System.Web.Mvc.ModelMetadata metadata, System.Web.Mvc.ViewContext context)
        {

            return "";
        }
    }
}
