namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
    /// <summary>
    /// Standard Response from the API.
    /// </summary>
    public class ApiResponse
    {
        /// <summary>
        /// Indicator of whether the request was successful.
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Status code of the request.
        /// </summary>
        public int StatusCode { get; set; }

        /// <summary>
        /// Description of the request.
        /// </summary>
        public string StatusDescription { get; set; }
    }
}
