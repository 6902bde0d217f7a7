using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.EmbeddedCommunication.Models
{
    /// <summary>
    /// This class is used to send Registration information of the Device
    /// </summary>
    public class LexmarkRegInfo
    {
        /// <summary>
        /// Gets or sets the Authentication ID to be used
        /// </summary>
        public string AuthID { get; set; }

        /// <summary>
        /// Gets or sets the Name of Service
        /// </summary>
        public string AuthName { get; set; }

        /// <summary>
        /// Gets or sets the Admin UserName of the Device
        /// </summary>
        public string AdminUsername { get; set; }

        /// <summary>
        /// Gets or sets the Admin Password of the Device
        /// </summary>
        public string AdminPassword { get; set; }

        /// <summary>
        /// Gets or sets the IP Address of the Device
        /// </summary>
        public string MFPIPOrHost { get; set; }

        /// <summary>
        /// Gets or sets the ESF Version if the device
        /// </summary>
        public string ESFVersion { get; set; }

        /// <summary>
        /// Gets or sets the Client Service URL
        /// <example>http://203.0.113.1/clientservice</example>
        /// </summary>
        public string ClientServicesUrl { get; set; }

        /// <summary>
        /// Gets or sets the LogLevel of the device
        /// </summary>
        public LexmarkLogLevel LogLevel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the device will be auto registered or not.
        /// Default value is True
        /// </summary>
        public bool IsAutomaticallyRegistered { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the service will unlock the device when the 
        /// device looses connection with the client service.
        /// Default value is True
        /// </summary>
        public bool UnlockOnNetworkDisconnect { get; set; } = true;

        /// <summary>
        /// The device's address (MFPIPOrHost), its administrator (AdminUsername, AdminPassword) and
        /// the address of its web services.
        /// </summary>
        public string IP { get { return MFPIPOrHost; } set { MFPIPOrHost = value; } }
        public string UserName { get { return AdminUsername; } set { AdminUsername = value; } }
        public string Password { get { return AdminPassword; } set { AdminPassword = value; } }
        public string DeviceUrl { get { return "http://" + MFPIPOrHost + "/"; } }

        /// <summary>
        /// The key this server registers on the device, and the secret the device's application
        /// shares with the server.
        /// </summary>
        public string RegistrationKey { get; set; }
        public string Secret { get; set; }

        /// <summary>
        /// What the device is known by: its serial number, asset tag and nickname (the Lexmark cloud's registration).
        /// </summary>
        public string SerialNumber { get; set; }
        public string AssetTag { get; set; }
        public string DeviceNickname { get; set; }

        /// <summary>
        /// The device's platform generation (a PlatformLevel), and whether registrations of other
        /// servers are removed from the device when it is configured.
        /// </summary>
        public int Generation { get; set; }
        public bool OldRegistrationRemoval { get; set; }

        /// <summary>
        /// The rules' checks of these values for the step named; each value missing is an error on it.
        /// </summary>
        public LexmarkValidationResult Validate(string step, params ValidationRule[] rules)
        {
            var result = new LexmarkValidationResult();
            foreach (var rule in rules)
            {
                var value = rule == ValidationRule.IP ? IP : rule == ValidationRule.UserName ? UserName : rule == ValidationRule.Password ? Password
                    : rule == ValidationRule.RegistrationKey ? RegistrationKey : Secret;
                if (string.IsNullOrWhiteSpace(value))
                    result.AddError($"{step}: {rule} is required.", rule.ToString());
            }
            result.InvokeResult = result.Success ? InvokeResult.SuccessResult(step) : new InvokeResult(System.Net.HttpStatusCode.BadRequest, result.ToString());
            return result;
        }
    }

    public enum ValidationRule
    {
        IP,
        UserName,
        Password,
        RegistrationKey,
        NewSecret
    }

    /// <summary>
    /// The checks' result, and as the result of a device call.
    /// </summary>
    public class LexmarkValidationResult : APIResult
    {
        public InvokeResult InvokeResult { get; set; }

        public bool IsError { get { return InvokeResult.IsError; } }
    }
}
