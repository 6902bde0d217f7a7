using BrareTra.RALNOTEC.LexmarkRegistration.Enums;

namespace BrareTra.RALNOTEC.LexmarkRegistration.Models
{
    /// <summary>
    /// Stoage location for registration result.
    /// </summary>
    public class RegistrationResults
    {
        /// <summary>
        /// Holds one result code. Until it is set, it has the enum's default value, which is the
        /// member equal to zero.
        /// </summary>
        private BrareTra.RALNOTEC.LexmarkRegistration.Enums.RegistrationResultCode registrationCode;

        public BrareTra.RALNOTEC.LexmarkRegistration.Enums.RegistrationResultCode RegistrationCode
        {
            get => registrationCode;
            set
            {
                registrationCode = value;
            }
        }

        /// <summary>
        /// The device's answer to a registration: its id, the key it holds the registration under
        /// and the security key of the registration.
        /// </summary>
        public string DeviceId { get; set; }
        public string MappedRegistrationKey { get; set; }
        public string ZeroTouchSecurity { get; set; }
    }
}
