namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The forms the Google API service adds its errors in: a message with its error type, an error
    /// taken over from another result, and a message of a cloud reply.
    /// </summary>
    public partial class ValidateResult
    {
        public void AddError(string message, ValidationErrorType errorType)
        {
            AddError(message, "", errorType);
        }

        public void AddError(ValidationError error)
        {
            _errorList.Add(error);
        }

        public void AddErrorMessage(string message)
        {
            AddError(message);
        }
    }
}
