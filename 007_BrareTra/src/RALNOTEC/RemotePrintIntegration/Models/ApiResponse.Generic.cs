namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
    /// <summary>
    /// Response from the API containing data.
    /// </summary>
    /// <typeparam name="T">The data type of the data returned from the API.</typeparam>
    public class ApiResponse<T> : ApiResponse
    {
        /// <summary>
        /// Data sent back from the API.
        /// </summary>
        public T Data { get; set; }
    }
}
