using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// How bad a result is, as the Xerox device screen reads and sets it: None for a result without
    /// errors, Warning when its errors are all warnings, else Error. Setting it makes the result that
    /// (its message the error's text); setting None clears its errors.
    /// </summary>
    public partial class ValidateResult
    {
        public ValidationErrorType Severity
        {
            get
            {
                if (Success)
                    return ValidationErrorType.None;
                return _errorList.All(e => e.ErrorType == ValidationErrorType.Warning) ? ValidationErrorType.Warning : ValidationErrorType.Error;
            }
            set
            {
                _errorList.Clear();
                if (value != ValidationErrorType.None)
                    AddError(_message ?? string.Empty, "", value);
            }
        }
    }
}
