/*
 * Talks to a Konica server through DeviceServerRequest.PostAsync, which takes the server address,
 * a command ("serialnumber", "register", "registration" or "unregister"), a payload and the
 * APIResult to fill, and returns the server's answer as a string or null. Each method treats null
 * as a failed request and returns the result as PostAsync filled it. InstallAsync registers the
 * device through the server, then stores the app number, serial and host through IEmbeddedService.
 * GetConfigurationAsync reads that stored configuration back and can ask the server for the app
 * number it currently reports.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    /// <summary>
    /// The Konica Minolta client of the admin site's KM screen, written from its caller: it reaches a
    /// KM device through the Konica (IUM) server that manages it (DeviceServerRequest); a registration's
    /// outcome is "Success:{app number}" or "AuthPresent". A device's configuration (the server and
    /// address it was registered through) is its stored KonicaEmbeddedConfiguration.
    /// </summary>
    public class KonicaService : IKonicaService
    {
        private readonly IEmbeddedService _embeddedService;

        public KonicaService(IEmbeddedService embeddedService)
        {
            _embeddedService = embeddedService;
        }

        public async Task<APIResult<string>> GetSerialNumberAsync(string iumKMServer, MFPAuthInfo authInfo)
        {
            var result = new APIResult<string>();
            // The answer is stored unchanged as Data; any request failure is recorded on result by
            // PostAsync.
            result.Data = await DeviceServerRequest.PostAsync(iumKMServer, "serialnumber", authInfo, null, result).ConfigureAwait(false);
            return result;
        }

        public async Task<APIResult<KonicaRegResult>> RegisterAsync(string iumKMServer, KonicaRegInfo regInfo)
        {
            var result = new APIResult<KonicaRegResult>();
            // Only registration passes regInfo.CheckExistingAuth; the other commands pass null in
            // that place.
            var answer = await DeviceServerRequest.PostAsync(iumKMServer, "register", regInfo, regInfo.CheckExistingAuth, result).ConfigureAwait(false);
            if (answer == null)
                return result;
            // "Success:12" splits into the type Success and app number 12, while "AuthPresent" has
            // no second part, so its app number stays 0. An unknown type or a non-numeric number
            // gives an error and no Data.
            var parts = answer.Split(':');
            KonicaRegResultType type;
            int appNumber = 0;
            if (!Enum.TryParse(parts[0], out type) || (parts.Length > 1 && !int.TryParse(parts[1], out appNumber)))
            {
                result.ErrorMessage = "The Konica server gave an answer that is not a registration: " + answer;
                return result;
            }
            result.Data = new KonicaRegResult { Result = type, AppNumber = appNumber, Message = answer };
            return result;
        }

        public Task<APIResult<string>> ValidateAsync(KonicaRegInfo regInfo)
        {
            // Validation is only a serial-number request that uses the registration details as
            // credentials.
            return GetSerialNumberAsync(regInfo.IUMKonicaServer, regInfo);
        }

        public Task<APIResult<KonicaRegResult>> RegisterAsync(KonicaRegInfo regInfo)
        {
            return RegisterAsync(regInfo.IUMKonicaServer, regInfo);
        }

        public async Task<APIResult> InstallAsync(KonicaEmbeddedConfiguration config)
        {
            var copier = _embeddedService.GetEmbedded(config.EmbeddedDeviceID);
            // The device must exist and be of the Konica embedded type; anything else is a 404
            // before the server is contacted.
            if (copier == null || copier.Type != PACopierType.KonicaEmbedded)
                return new APIResult(HttpStatusCode.NotFound, "No Konica device has this id");
            var registered = await RegisterAsync(config.IUMKonicaServer, new KonicaRegInfo { IPAddress = config.MFPHostOrIP, AdminPassword = config.AdministratorPassword, UserName = config.UserName, Password = config.Password }).ConfigureAwait(false);
            // The install result takes the registration's status and message, and on failure
            // returns before anything is stored.
            var result = new APIResult(registered.HttpStatus, registered.Message);
            if (!registered.Success)
                return result;
            // The new app number is set on the configuration before it is saved. The configuration
            // is saved only after the device update succeeds; if either save fails, its message
            // becomes the error, but a device update already made stays.
            config.AppNumber = registered.Data.AppNumber;
            copier.SerialNumber = config.SerialNumber;
            copier.Host = config.MFPHostOrIP;
            var stored = _embeddedService.UpdateEmbedded(copier);
            if (stored.Success)
                stored = _embeddedService.UpdateConfiguration(copier.DeviceId, config);
            if (!stored.Success)
                result.ErrorMessage = stored.ToString();
            return result;
        }

        public Task<APIResult> UninstallAsync(KonicaRegInfo regInfo)
        {
            // Uninstalling only unregisters on the server; the stored device and configuration are
            // left as they are.
            return UnregisterAsync(regInfo.IUMKonicaServer, regInfo);
        }

        public async Task<APIResult<KonicaEmbeddedInfo>> GetConfigurationAsync(int deviceId, bool storedOnly)
        {
            // The result starts as OK, so a device without a Konica configuration returns status
            // OK with a MessageResult error.
            var result = new APIResult<KonicaEmbeddedInfo> { HttpStatus = HttpStatusCode.OK };
            var copier = _embeddedService.GetDevice(deviceId);
            if (copier == null || copier.CopierType != PACopierType.KonicaEmbedded)
                return new APIResult<KonicaEmbeddedInfo>(HttpStatusCode.NotFound, "No Konica device has this id");
            // A null from Deserialize means the device holds no Konica configuration.
            var config = (KonicaEmbeddedConfiguration)new KonicaEmbeddedConfiguration().Deserialize(copier.Config);
            if (config == null)
            {
                result.APIError = new APIError(ErrorType.MessageResult, "The device was not registered through a Konica server");
                return result;
            }

            var info = new KonicaEmbeddedInfo { DeviceId = deviceId, MFPHostOrIP = config.MFPHostOrIP, IUMKonicaServer = config.IUMKonicaServer, AppNumber = config.AppNumber };
            if (!storedOnly)
            {
                // the app number the server has installed on the device (0: none)
                var answer = await DeviceServerRequest.PostAsync(config.IUMKonicaServer, "registration", new MFPAuthInfo { IPAddress = config.MFPHostOrIP }, null, result).ConfigureAwait(false);
                int appNumber;
                // A failed request or an answer that is not a number becomes an HttpError, using
                // PostAsync's message when there is one; if the result still reports success, the
                // message is also set as ErrorMessage.
                if (answer == null || !int.TryParse(answer, out appNumber))
                {
                    result.APIError = new APIError(ErrorType.HttpError, result.Message ?? "The Konica server gave an answer that is no app number: " + answer);
                    if (result.Success)
                        result.ErrorMessage = result.APIError.Message;
                    return result;
                }
                info.AppNumber = appNumber;
            }
            // Installed follows the app number: 5 counts as installed and 0 does not. With
            // storedOnly, the stored number is used rather than the server's.
            info.Installed = info.AppNumber > 0;
            result.Data = info;
            return result;
        }

        public async Task<APIResult> UnregisterAsync(string iumKMServer, MFPAuthInfo authInfo)
        {
            var result = new APIResult();
            // The answer itself is ignored; only what PostAsync records on the result matters.
            await DeviceServerRequest.PostAsync(iumKMServer, "unregister", authInfo, null, result).ConfigureAwait(false);
            return result;
        }
    }
}
