using BrareTra.RALNOTEC.EmbeddedCommunication;
using BrareTra.RALNOTEC.Models;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    public interface IHPService
    {
        /// <summary>
        /// Get HP device information such as: SerialNum, Model, Status, FW etc.
        /// </summary>
        /// <param name="iumHPServer"></param>
        /// <param name="authInfo"></param>
        /// <returns></returns>
        Task<APIResult<HPMFPInfo>> GetDeviceInfoAsync(string iumHPServer, MFPAuthInfo authInfo);

        /// <summary>
        /// Registers the HP device through the given server.
        /// </summary>
        Task<APIResult> RegisterAsync(string iumHPServer, HPMFPRegInfo regInfo);

        /// <summary>
        /// Removes the HP device registration through the given server.
        /// </summary>
        Task<APIResult> UnregisterAsync(string iumHPServer, HPMFPRegInfo regInfo);

    }
}
