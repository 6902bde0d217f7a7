using System;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// The registration steps the Lexmark and Ricoh device screens share: the device's serial number
    /// read, a device another copier has refused before the device is touched, the application
    /// installed, then the copier stored.
    /// </summary>
    internal static class EmbeddedRegistration
    {
        /// <summary>
        /// A new copier: on the device (its serial number read, the application installed), else with
        /// the serial number given.
        /// </summary>
        public static async Task<ValidateResult> CreateAsync<T>(IEmbeddedService embeddedService, EmbeddedCopier copier, bool onDevice, Func<Task<T>> readDevice, Func<T, string> serialNumberOf, Func<Task<ValidateResult>> install) where T : ValidateResult
        {
            var result = copier.Validate();
            if (result.Success && onDevice)
            {
                var device = await readDevice();
                if (!device.Success)
                    return device;
                copier.SerialNumber = serialNumberOf(device);
            }
            if (result.Success && embeddedService.GetEmbedded(copier.Type, copier.SerialNumber) != null)
                result.AddError(Embedded.Resources.Embedded.DuplicateCopier, "SerialNumber");
            else if (result.Success && onDevice)
                result.Merge(await install());

            return result.Success ? embeddedService.CreateEmbedded(copier) : result;
        }

        /// <summary>
        /// A registered copier's device registered again: the copier takes the serial number and
        /// address of the device there (another copier's serial number is refused first).
        /// </summary>
        public static async Task<ValidateResult> RegisterAgainAsync<T>(IEmbeddedService embeddedService, EmbeddedCopier copier, string host, Func<Task<T>> readDevice, Func<T, string> serialNumberOf, Func<Task<ValidateResult>> install) where T : ValidateResult
        {
            var result = copier.Validate();
            if (!result.Success)
                return result;
            var device = await readDevice();
            if (!device.Success)
                return device;

            var other = embeddedService.GetEmbedded(copier.Type, serialNumberOf(device));
            if (other != null && other.DeviceId != copier.DeviceId)
            {
                result.AddError(Embedded.Resources.Embedded.DuplicateCopier, "SerialNumber");
                return result;
            }
            result.Merge(await install());
            if (!result.Success)
                return result;

            copier.SerialNumber = serialNumberOf(device);
            copier.Host = host;
            return embeddedService.UpdateEmbedded(copier);
        }
    }
}
