/*
 * Extends ValidateResult with errors keyed by a property picked through a lambda, plus a Data slot
 * for the object produced.
 */
using System;
using System.Linq.Expressions;

namespace BrareTra.RALNOTEC.Models
{
    public class ValidateResult<T> : ValidateResult
    {
        public void AddErrorFor(Expression<Func<T, object>> propertyExpression, string message, ValidationErrorType errorType = ValidationErrorType.General)
        {
            // Get the property
            var body = propertyExpression.Body as MemberExpression;
            if (body == null)
            {
                // Value-type properties arrive wrapped in a conversion, so x => x.Count becomes
                // Convert(x.Count). A body that is neither form fails this cast.
                var ubody = (UnaryExpression)propertyExpression.Body;
                body = ubody.Operand as MemberExpression;
            }
            // An operand that is not a member access adds nothing.
            if (body != null) this.AddError(message, body.Member.Name, errorType);
        }

        public ValidateResult() { }

        /// <summary>The object the call made or changed.</summary>
        public T Data { get; set; }
    }
}
