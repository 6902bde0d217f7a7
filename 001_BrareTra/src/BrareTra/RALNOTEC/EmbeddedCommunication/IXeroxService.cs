using BrareTra.RALNOTEC.EmbeddedCommunication;
using BrareTra.RALNOTEC.Models;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    public interface IXeroxService
    {
        /// <summary>
        /// Reads the device serial number through the given server.
        /// </summary>
        Task<APIResult<string>> GetSerialNumberAsync(string iumXeroxServer, MFPAuthInfo authInfo);
        /// <summary>
        /// A successful registration also returns a number.
        /// </summary>
        Task<APIResult<int>> RegisterAsync(string iumXeroxServer, MFPAuthInfo authInfo);
        /// <summary>
        /// Removes the Xerox device registration through the given server.
        /// </summary>
        Task<APIResult> UnregisterAsync(string iumXeroxServer, MFPAuthInfo authInfo);
        /// <summary>
        /// How the device is reached: its address and the Xerox server it was registered through (and,
        /// withPassword, its administrator password); null when it was registered through none.
        /// </summary>
        Embedded.XeroxEmbeddedConfiguration GetDevice(int deviceId, bool withPassword);
    }
}
