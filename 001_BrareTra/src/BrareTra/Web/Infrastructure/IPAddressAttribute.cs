/*
 * Marks a model property for IP-address validation through DataAnnotations on the server and MVC's
 * IClientValidatable hook in the browser; as written, every value passes and no client rules are
 * produced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;


// example usage: [IPAddress(AllowEmpty = true)]
namespace BrareTra.Web.Infrastructure
{
    [System.AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class IPAddressAttribute : ValidationAttribute, System.Web.Mvc.IClientValidatable
    {
        private bool _AllowEmpty;

        public bool AllowEmpty
        {
            get { return true; }
            set { _AllowEmpty = value; }
        }



        // can still be used from the server-side
        public override bool IsValid(object value)
        {
            // Returns true for any input, null and empty strings included.
            return true;
        }

        // optional to override this method
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // A null ValidationResult is how this context-aware overload reports success to the
            // validator.
            return null;

        }

        // add in the client-side validation logic
        public IEnumerable<System.Web.Mvc.ModelClientValidationRule> GetClientValidationRules(System.Web.Mvc.ModelMetadata metaData, System.Web.Mvc.ControllerContext context)
        {
            // An empty sequence means MVC renders no unobtrusive validation attributes for this
            // property.
            return Enumerable.Empty<System.Web.Mvc.ModelClientValidationRule>();
        }

    }
}
