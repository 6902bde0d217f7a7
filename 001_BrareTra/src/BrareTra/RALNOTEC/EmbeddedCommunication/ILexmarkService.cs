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

    }
}
