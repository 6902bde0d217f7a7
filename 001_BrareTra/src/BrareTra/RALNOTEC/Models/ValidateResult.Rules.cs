using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The form a model checks its rules in (Job.Validate): each rule's outcome is added, a failed one
    /// as an error with its message, and the model checked is kept with the result; Valid and Location
    /// as the secure release's code check reads them.
    /// </summary>
    public partial class ValidateResult
    {
        public bool IsSuccess { get { return Success; } set { Success = value; } }

        public bool? Valid => Success;

        /// <summary>The field of the first error (where the check failed).</summary>
        public string Location => _errorList.Select(e => e.Field).FirstOrDefault();

        /// <summary>The model the rules were checked on.</summary>
        public object Source { get; private set; }

        /// <summary>The object a service stored (SecurityProfileService.Create: the new profile).</summary>
        public object ResultObject { get; set; }

        public ValidateResult AddRule(bool passed, string message)
        {
            if (!passed)
                AddError(message);
            return this;
        }

        /// <summary>A failed result with the exception's message as its error.</summary>
        public ValidateResult(System.Exception exception) : this(false, exception.Message)
        {
        }

        /// <summary>A failed result with the message as its error (Printer.Validate).</summary>
        public ValidateResult(string error) : this(false, error)
        {
        }

        /// <summary>A result without errors that keeps the object it was made for as its Source.</summary>
        public ValidateResult(object source)
        {
            Source = source;
        }

        /// <summary>Adds the other result's errors (Merge under the name Printer.Validate calls).</summary>
        public ValidateResult Append(ValidateResult other)
        {
            return Merge(other);
        }

        public ValidateResult Capture(object source)
        {
            Source = source;
            return this;
        }
    }
}
