using BrareTra.RALNOTEC.EmbeddedCommunication.Models;
using BrareTra.RALNOTEC.Models;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    public interface IRicohService
    {
        /// <summary>
        /// Gets the serial number from the Ricoh MFP via its client services.
        /// </summary>
        /// <param name="regInfo"></param>
        /// <returns></returns>
        Task<RicohInfoResult> GetSerialNumber(RicohRegInfo regInfo);

        /// <summary>
        /// Registers the specified MFP with Ricoh
        /// </summary>
        /// <param name="regInfo"></param>
        /// <param name="clientServicesUrl"></param>
        /// <param name="redistributablePath"></param>
        /// <returns></returns>
        Task<RicohRegResult> Register(RicohRegInfo regInfo, string clientServicesUrl, string redistributablePath);
        
        /// <summary>
        /// installedProductId names the product that was installed when the device was registered.
        /// </summary>
        Task<ValidateResult> Unregister(RicohRegInfo regInfo, string installedProductId, string redistributablePath);

        /// <summary>
        /// Gets the package details from a local SDK package. This
        /// is necessary because we don't know the packageID until
        /// the package is installed on the device.
        /// </summary>
        /// <param name="redistributablePath"></param>
        /// <param name="packageName"></param>
        /// <returns></returns>
        RicohPackageInfo GetPackageInfo(string redistributablePath, string packageName);
    }
}
