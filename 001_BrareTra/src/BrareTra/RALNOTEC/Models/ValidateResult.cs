/*
 * Records a validation error against a property picked by a lambda, keeping the property's name
 * and type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.Models
{
    public class ValidateResult<T> : ValidateResult
    {
        public void AddErrorFor(
            Expression<Func<T, object>> propertyExpression, string message, ValidationErrorType errorType = ValidationErrorType.General)
        {
            var body = propertyExpression.Body as MemberExpression;

            if (body == null)
            {
                // A value-type property such as s => s.DataType is boxed to object, so the body is
                // a conversion wrapping the member access.
                var unary = propertyExpression.Body as UnaryExpression;

                body = unary.Operand as MemberExpression;
            }

            var obj = (ValidateResult)this;

            // The expression must name a property, since the member is cast to PropertyInfo; this
            // method passes message code 0.
            obj.Messages.Add(new ValidateMessage(0, message, body.Member.Name, errorType, ((PropertyInfo)body.Member).PropertyType.UnderlyingSystemType));            
        }
    }
}
