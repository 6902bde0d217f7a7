using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.EmbeddedCommunication.Models
{
    /// <summary>
    /// This Class contains Information about the Installed Registration App
    /// </summary>
    public class LexmarkRegResult : ValidateResult
    {
        /// <summary>
        /// Gets or sets the Name of the Registration App
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Version of the Registration App
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the Installation Path of the Registration App
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// The device's answer; a failed one is this result's error.
        /// </summary>
        public InvokeResult InvokeResult
        {
            get { return _invokeResult; }
            set { _invokeResult = value; Merge(value); Message = value?.Message; }
        }
        private InvokeResult _invokeResult;

        /// <summary>
        /// The device's address and id, the key registered on it, the security key its
        /// registration holds, its platform level and its state with this server.
        /// </summary>
        public string IP { get; set; }
        public string DeviceId { get; set; }
        public string RegistrationKey { get; set; }
        public string SecurityKey { get; set; }
        public LexmarkRegistration.Enums.PlatformLevel PlatformLevel { get; set; }
        public new DeviceState Status { get; set; }
        /// <summary>
        /// How a registration with the Lexmark cloud by PIN ended.
        /// </summary>
        public LexmarkRegResultCode ResultCode { get; set; }
    }

    public enum LexmarkRegResultCode
    {
        Success,
        Failed
    }

    /// <summary>
    /// A device's state with this server: its application shares the server's secret, or it runs
    /// with a secret of its own.
    /// </summary>
    public enum DeviceState
    {
        Activated,
        ActiveAndUsedStandalone
    }
}
