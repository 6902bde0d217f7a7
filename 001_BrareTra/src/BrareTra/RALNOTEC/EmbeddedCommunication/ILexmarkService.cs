using BrareTra.RALNOTEC.EmbeddedCommunication.Models;
using BrareTra.RALNOTEC.Models;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    public interface ILexmarkService
    {
        /// <summary>
        /// Uses the package files found at redistributablePath.
        /// </summary>
        Task<LexmarkRegResult> ConfigureAsync(LexmarkRegInfo registrationInfo, string redistributablePath);
        /// <summary>
        /// Registers the device, installing the package files found at redistributablePath.
        /// </summary>
        Task<LexmarkRegResult> Register(LexmarkRegInfo registrationInfo, string redistributablePath);
        /// <summary>
        /// Removes the Lexmark device registration.
        /// </summary>
        Task<APIResult> Unregister(LexmarkRegInfo registrationInfo);
        /// <summary>
        /// Reads identity details from the device.
        /// </summary>
        Task<LexmarkInfoResult> GetIdentityInfo(LexmarkRegInfo lexmarkLoginMethod);

        /// <summary>
        /// The device as it answers at its address with the administrator's account: its registration
        /// (GetDeviceRegistrationAutomaticAsync) and what it is (GetDeviceInfoAutomaticAsync: its serial
        /// number); a guest account created on it (its user id and password; null: none created).
        /// </summary>
        Task<LexmarkInfoResult> GetDeviceRegistrationAutomaticAsync(string mfpIpOrHost, string mfpUserId, string mfpPassword);
        Task<LexmarkInfoResult> GetDeviceInfoAutomaticAsync(string mfpIpOrHost, string mfpUserId, string mfpPassword);
        Task<System.Tuple<string, string>> CreateEmbeddedMfpGuestUser(string mfpIpOrHost, string mfpUserId, string mfpPassword);

        /// <summary>
        /// The Lexmark cloud (app setting LexmarkCloudUrl): a device's registration found by its serial
        /// number and the PIN the cloud gave it; this server registered with it under that PIN (with the
        /// customer's details), and unregistered.
        /// </summary>
        Task<LexmarkInfoResult> GetDeviceRegistrationByPinAsync(string serialNumber, string pin);
        Task<LexmarkRegResult> RegisterWithPinAsync(string pin, string clientName, string clientNumber, string location, string administrator, string email, string telephone1, string telephone2, bool techSupportLocalOnly);
        Task<LexmarkRegResult> UnregisterWithPinAsync(string pin);

    }
}
