namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// What a call's answer was when it was no data: the server refused or could not be reached
    /// (HttpError), or it answered with a message in place of the data (MessageResult).
    /// </summary>
    public class APIError
    {
        public APIError(ErrorType errorType, string message)
        {
            ErrorType = errorType;
            Message = message;
        }

        public ErrorType ErrorType { get; private set; }

        public string Message { get; private set; }

        public override string ToString()
        {
            return Message;
        }
    }

    public enum ErrorType
    {
        HttpError,
        MessageResult
    }
}
