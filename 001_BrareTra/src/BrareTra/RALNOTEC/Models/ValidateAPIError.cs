namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// An error of the copy audit API: its numeric code beside the message (5021 too long, 5027 not unique,
    /// 5047 negative number).
    /// </summary>
    public class ValidateAPIError : ValidationError
    {
        public ValidateAPIError(int apiErrorCode, string cultureIndependentMessage, ValidationErrorType errorType)
            : base(cultureIndependentMessage, "", errorType)
        {
            ApiErrorCode = apiErrorCode;
        }

        public int ApiErrorCode { get; private set; }
    }
}
