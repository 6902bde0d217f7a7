/*
 * Extends ValidateResult with AddErrorFor, which takes a lambda selecting a property of T, a
 * message, and an error type defaulting to General.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace BrareTra.RALNOTEC.Models
{
    public class ValidateResult<T> : ValidateResult
    {
        public void AddErrorFor(Expression<Func<T, object>> propertyExpression, string message, ValidationErrorType errorType = ValidationErrorType.General)
        {
        }
    }
}
