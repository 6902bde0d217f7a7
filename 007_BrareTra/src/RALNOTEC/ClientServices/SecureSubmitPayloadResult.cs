namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Result of submitting a job payload; each flag reports what the server did with the job after
    /// receiving it.
    /// </summary>
    public class SecureSubmitPayloadResult
    {
        /// <summary>
        /// Set if the job was auto-released on the server
        /// </summary>
        public bool AutoReleased { get; set; }

        /// <summary>
        /// Set if the job was routed and released on the server
        /// </summary>
        public bool Routed { get; set; }

        /// <summary>
        /// Set if the job was released/routed to a particular printer/host
        /// </summary>
        public string ReleasedTo { get; set; }
    }
}
