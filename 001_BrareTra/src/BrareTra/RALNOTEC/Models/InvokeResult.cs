using System.Net;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The outcome of one call to a device or a server: its status and message; a status that is
    /// no success is the result's error.
    /// </summary>
    public class InvokeResult : APIResult
    {
        public InvokeResult(HttpStatusCode status, string message = null) : base(status, message)
        {
        }

        public HttpStatusCode StatusCode { get { return HttpStatus; } }

        public bool IsError { get { return !Success; } }

        public static InvokeResult SuccessResult(string message)
        {
            return new InvokeResult(HttpStatusCode.OK, message);
        }

        public static InvokeResult ExceptionResult(string message)
        {
            return new InvokeResult(HttpStatusCode.InternalServerError, message);
        }
    }
}
