namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
    /// <summary>
    /// Represents the DeviceAccess model from the RALNOTEC Remote Gateway.
    /// </summary>
    public class DeviceAccess
    {
        /// <summary>
        /// Gets or sets the user's email address.
        /// </summary>
        /// <value>The user email.</value>
        public string UserEmail { get; set; }

        /// <summary>
        /// Gets or sets the name of the device.
        /// </summary>
        /// <value>The name of the device.</value>
        public string DeviceName { get; set; }

        /// <summary>
        /// Serializes the current object to a string.
        /// </summary>
        /// <returns>The outcome string.</returns>
        public string Serialize()
        {
            return UserEmail + "|" + DeviceName;
        }
    }
}
