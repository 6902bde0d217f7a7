using System;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// A single e-mail address, checked as EmailAddressListAttribute checks each of a list; an
    /// empty value passes (RequiredAttribute decides whether one is needed).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class EmailAddressPAAttribute : EmailAddressListAttribute
    {
        public override bool IsValid(object value)
        {
            string address = value as string;
            return string.IsNullOrEmpty(address) || (!address.Contains(";") && base.IsValid(address));
        }
    }
}
