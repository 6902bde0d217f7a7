using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.EmbeddedCommunication;
using BrareTra.RALNOTEC.Models;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    public interface IKonicaService
    {
        /// <summary>
        /// Reads the device serial number through the given server.
        /// </summary>
        Task<APIResult<string>> GetSerialNumberAsync(string iumKMServer, MFPAuthInfo authInfo);
        /// <summary>
        /// Registration can succeed, or report that authentication is already present on the
        /// device.
        /// </summary>
        Task<APIResult<KonicaRegResult>> RegisterAsync(string iumKMServer, KonicaRegInfo regInfo);
        /// <summary>
        /// Removes the Konica device registration through the given server.
        /// </summary>
        Task<APIResult> UnregisterAsync(string iumKMServer, MFPAuthInfo authInfo);
        /// <summary>
        /// The device's Konica configuration as stored at its registration; unless storedOnly, the
        /// Konica server is asked which authentication application it has installed on the device
        /// now. A device registered through no Konica server answers with a message (MessageResult).
        /// </summary>
        Task<APIResult<KonicaEmbeddedInfo>> GetConfigurationAsync(int deviceId, bool storedOnly);
        /// <summary>
        /// The device's serial number through the Konica server of the registration info (the login checked).
        /// </summary>
        Task<APIResult<string>> ValidateAsync(KonicaRegInfo regInfo);
        /// <summary>
        /// Registers the device through the Konica server of the registration info.
        /// </summary>
        Task<APIResult<KonicaRegResult>> RegisterAsync(KonicaRegInfo regInfo);
        /// <summary>
        /// Sets the configuration's login on its device (the authentication installed through its Konica
        /// server, existing authentication replaced) and stores the configuration and serial number with the copier.
        /// </summary>
        Task<APIResult> InstallAsync(KonicaEmbeddedConfiguration config);
        /// <summary>
        /// Removes the authentication from the device through the Konica server of the registration info.
        /// </summary>
        Task<APIResult> UninstallAsync(KonicaRegInfo regInfo);
    }
}
