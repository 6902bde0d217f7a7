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
    }
}
