/*
 * Declares the IDM integration: read and update local device settings, schedule and last status,
 * register with login, password, activation key and location, unregister, and upload local devices
 * asynchronously.
 */
using BrareTra.RALNOTEC.Models;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.IDMIntegration
{
    public interface IIDMIntegrationService
    {
        LocalDeviceUpload GetLocalDeviceSettings();
        PATaskSchedule GetLocalDeviceSchedule();
        PATaskStatus GetLastStatus();
        ValidateResult UpdateLocalDeviceSettings(LocalDeviceUpload settings);

        Task<ValidateResult> RegisterAsync(string idmLogin, string idmPassword, string idmActivationKey, string clientLocation);

        ValidateResult UnRegister();

        Task<UploadDeviceResult> UploadLocalDevicesAsync();
    }
}
