using System.Net;

namespace BrareTra.RALNOTEC.Models
{

    /// <summary>
    /// API result class.
    /// </summary>
    public class APIResult : ValidateResult
    {
        /// <summary>
        /// Indicates whether an API result has succeeded or not.
        /// </summary>
        public override bool Success { get { return true; } }

        /// <summary>
        /// Specifies whether the requested object was found or not.
        /// </summary>
        public bool NotFound { get { return true; } }

        /// <summary>
        /// HTTP Status code to be send out.
        /// </summary>
        public HttpStatusCode HttpStatus { get; set; }

        /// <summary>
        /// Additional information in case when some action was not successful.
        /// </summary>
        public string Message { get; }

    }

    /// <summary>
    /// API result class.
    /// </summary>
    public class APIResult<T> : APIResult
    {
        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public T Data { get; set; }
    }
}
