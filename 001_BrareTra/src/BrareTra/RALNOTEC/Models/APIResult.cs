using System.Net;

namespace BrareTra.RALNOTEC.Models
{

    /// <summary>
    /// API result class.
    /// </summary>
    public class APIResult : ValidateResult
    {
        public APIResult()
        {
        }

        /// <summary>
        /// The result of a call that answered with the status; a status that is no success is an
        /// error (the message, else the status itself).
        /// </summary>
        public APIResult(HttpStatusCode status, string message = null)
        {
            HttpStatus = status;
            if ((int)status >= 200 && (int)status < 300)
                Message = message;
            else
                ErrorMessage = message ?? status.ToString();
        }

        /// <summary>
        /// Specifies whether the requested object was found or not.
        /// </summary>
        public bool NotFound { get { return HttpStatus == HttpStatusCode.NotFound; } }

        /// <summary>
        /// HTTP Status code to be send out.
        /// </summary>
        public HttpStatusCode HttpStatus { get; set; }

        /// <summary>
        /// The HTTP status (HttpStatus).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public HttpStatusCode HttpStatusCode { get { return HttpStatus; } set { HttpStatus = value; } }

        /// <summary>
        /// Whether the call succeeded with the status given.
        /// </summary>
        public bool Satisfies(HttpStatusCode status)
        {
            return Success && HttpStatus == status;
        }

        /// <summary>
        /// Additional information in case when some action was not successful.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Whether the call succeeded.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public StatusCode Code { get { return Success ? StatusCode.Success : StatusCode.Failure; } }

        /// <summary>
        /// Error text of a failed call; setting it records the error, so Success turns false.
        /// </summary>
        public string ErrorMessage
        {
            get { return Message; }
            set { Message = value; if (value != null) AddError(value); }
        }

        /// <summary>
        /// What the answer was when it held no data (a refusal, or a message in place of the data); a
        /// failed call given none answers with its error as an HttpError.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public APIError APIError
        {
            get { return _apiError ?? (Success ? null : new APIError(BrareTra.RALNOTEC.Models.ErrorType.HttpError, Message)); }
            set { _apiError = value; }
        }

        private APIError _apiError;

        /// <summary>
        /// Whether the call failed (not Success); setting it false clears the errors.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool HadError { get { return !Success; } set { Success = !value; } }

        /// <summary>
        /// The HTTP status (HttpStatus), as the embedded devices' API clients name it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore, System.Xml.Serialization.XmlIgnore]
        public new HttpStatusCode Status { get { return HttpStatus; } set { HttpStatus = value; } }

        /// <summary>
        /// The result's errors; an error added here makes the call a failure.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore, System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.List<ValidationError> ValidationErrors { get { return _errorList; } }
    }

    /// <summary>
    /// An error of an API call: where it arose (its Field), its message and its kind.
    /// </summary>
    public class APIValidationError : ValidationError
    {
        public APIValidationError(string source, string message, ValidationErrorType errorType) : base(message, source, errorType)
        {
        }
    }

    /// <summary>
    /// API result class.
    /// </summary>
    public class APIResult<T> : APIResult
    {
        public APIResult()
        {
        }

        public APIResult(HttpStatusCode status, string message = null, T data = default(T)) : base(status, message)
        {
            Data = data;
        }

        /// <summary>
        /// A result without data, of the call's status and message.
        /// </summary>
        public APIResult(InvokeResult invokeResult) : this(invokeResult.StatusCode, invokeResult.Message)
        {
        }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public T Data { get; set; }

        /// <summary>
        /// The answer's data (Data).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public T Result { get { return Data; } set { Data = value; } }

        /// <summary>
        /// The answer's data (Data).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public T Content { get { return Data; } }

        /// <summary>
        /// The answer's data (Data), as the device registration services name it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public T Object { get { return Data; } set { Data = value; } }

        /// <summary>
        /// The answer's data (Data), as the release clients name it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public T ReturnValue { get { return Data; } set { Data = value; } }

        /// <summary>
        /// The answer for a screen's script: success, the message and the data as the screen's
        /// settings model (settingsModelMapping); a failed call answers with its HTTP status.
        /// </summary>
        public object ToJsonResult(System.Func<object, object> settingsModelMapping, System.Web.HttpResponseBase response)
        {
            if (!Success)
            {
                response.StatusCode = HttpStatus == 0 ? (int)HttpStatusCode.InternalServerError : (int)HttpStatus;
                response.TrySkipIisCustomErrors = true;
            }
            return new { success = Success, message = Message, data = Data == null ? null : settingsModelMapping(Data) };
        }
    }

    public enum StatusCode
    {
        Success = 0,
        Failure
    }
}
