/*
 * Describes a transaction code by a numeric type, a description and an accounting code. Validation
 * stops at the first rule that fails and returns one error result for it, or null when every check
 * passes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Helpers;

namespace BrareTra.RALNOTEC.Models
{
    public class TransactionCode
        : IModelValidate
    {
        public int Type { get; set; }
        public string Description { get; set; }
        public string AccountingCode { get; set; }
        public ValidateResult Validate()
        {
            ValidateResult validateResult = new ValidateResult();
            // Zero and negative values fail. This check runs first, so a code with Type 0 and an
            // empty Description reports only the Type error.
            if (Type <= 0)
            {
                validateResult.Element = "Type";
                validateResult.Message = "Transaction Code Type can only be a positive integer greater than zero.";
                validateResult.Type = ValidationErrorType.Error;
                return validateResult;
            }
            // Null, empty or whitespace-only text fails. AccountingCode is not checked.
            if (string.IsNullOrWhiteSpace(Description))
            {
                validateResult.Element = "Description";
                validateResult.Message = "Transaction Code Description can not be empty or too long.";
                validateResult.Type = ValidationErrorType.Error;
                return validateResult;
            }
            return null;
        }
    }
}
