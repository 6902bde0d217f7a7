namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Returned when a secure job is submitted; the token and release code are what later retrieval
    /// and printer release depend on.
    /// </summary>
    public class SecureSubmitResult
    {
        /// <summary>
        /// Id for the secure print job
        /// </summary>
        public int SecureJobId { get; set; }
        /// <summary>
        /// Job identifier created by the originating application
        /// </summary>
        public string JobIdentifier { get; set; }
        /// <summary>
        /// Unique token to be used when retrieving the job
        /// </summary>
        public string PayloadToken { get; set; }
        /// <summary>
        /// Url for the servers job payload, containing the token
        /// </summary>
        public string PayloadUrl { get; set; }
        /// <summary>
        /// Release code to use when releasing the job at a printer
        /// </summary>
        public string ReleaseCode { get; set; }
    }
}
