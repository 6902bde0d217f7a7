namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Copier Profile
    /// </summary>
    public class CopierProfile : IModelValidate
    {
        /// <summary>
        /// Gets or sets the copier profile identifier.
        /// </summary>
        /// <value>
        /// The copier profile identifier.
        /// </value>
        public int CopierProfileId { get; set; }

        /// <summary>
        /// Gets or sets the type of the copier.
        /// </summary>
        /// <value>
        /// The type of the copier.
        /// </value>
        public PACopierType CopierType { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        public byte[] Config { get; set; }

        /// <summary>
        /// Whether the host (not the device) keeps the profile's activity, replication, code proxy
        /// counters and keystroke proxy counters; an embedded profile stores them off.
        /// </summary>
        public bool HostActivity { get; set; }
        public bool HostReplication { get; set; }
        public bool HostCodeProxyCounters { get; set; }
        public bool HostKeystrokeProxyCounters { get; set; }


        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns></returns>
        public ValidateResult Validate()
        {
            // Always null; callers validating a profile must handle a null ValidateResult, since
            // no fields such as Name or Config are checked here.
            return null;

        }
    }
}
