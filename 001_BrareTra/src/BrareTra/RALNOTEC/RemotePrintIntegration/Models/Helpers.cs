/*
 * Plain data holders: a status result, a generic variant that adds a typed payload, and a record
 * of three integer ids with emails.
 */
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
    public class ApiResponse
    {
        public bool IsSuccess { get; set; }
        public int StatusCode { get; set; }
        public string StatusDescription { get; set; }
    }

    /// <summary>
    /// Inherits the status fields, so callers can check IsSuccess before reading Data.
    /// </summary>
    public class ApiResponse<T> : ApiResponse
    {
        public T Data { get; set; }
    }


    public class QueueGroupUsers
    {
        public int QueueId { get; set; }
        public int GroupId { get; set; }
        public int UserId { get; set; }
        public string Emails { get; set; }
    }
}
