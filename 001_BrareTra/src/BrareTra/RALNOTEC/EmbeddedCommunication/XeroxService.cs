/*
 * Reads a device's stored Xerox embedded configuration and passes serial-number, register and
 * unregister requests to the Xerox server that manages a device. Each request goes through
 * DeviceServerRequest.PostAsync, which is given the method's own APIResult. The methods then work
 * only with the text PostAsync returns, and a null answer is handed back in whatever state
 * PostAsync left the result.
 */
using System.Threading.Tasks;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    /// <summary>
    /// The Xerox client of the admin site's Xerox screen, written from its caller: it reaches a Xerox
    /// device through the Xerox (IUM) server that manages it (DeviceServerRequest); a registration's
    /// outcome is "Success:{app number}". How a registered device is reached is its stored
    /// XeroxEmbeddedConfiguration.
    /// </summary>
    public class XeroxService : IXeroxService
    {
        private readonly IEmbeddedService _embeddedService;

        public XeroxService(IEmbeddedService embeddedService)
        {
            _embeddedService = embeddedService;
        }

        public XeroxEmbeddedConfiguration GetDevice(int deviceId, bool withPassword)
        {
            var copier = _embeddedService.GetDevice(deviceId);
            // The cast below relies on this check: an unknown id, or a device of another copier
            // type, returns null.
            if (copier == null || copier.CopierType != PACopierType.XeroxEmbedded)
                return null;
            // Deserialize returns a base type, so the result is cast; it is built fresh from
            // copier.Config on every call.
            var device = (XeroxEmbeddedConfiguration)new XeroxEmbeddedConfiguration().Deserialize(copier.Config);
            // The password is blanked only on this fresh copy, so the stored Config is not
            // changed.
            if (device != null && !withPassword)
                device.MFPAdminPassword = "";
            return device;
        }

        public async Task<APIResult<string>> GetSerialNumberAsync(string iumXeroxServer, MFPAuthInfo authInfo)
        {
            var result = new APIResult<string>();
            result.Data = await DeviceServerRequest.PostAsync(iumXeroxServer, "serialnumber", authInfo, null, result).ConfigureAwait(false);
            return result;
        }

        public async Task<APIResult<int>> RegisterAsync(string iumXeroxServer, MFPAuthInfo authInfo)
        {
            var result = new APIResult<int>();
            var answer = await DeviceServerRequest.PostAsync(iumXeroxServer, "register", authInfo, null, result).ConfigureAwait(false);
            // A null answer returns the result exactly as PostAsync left it, with Data still 0.
            if (answer == null)
                return result;
            int appNumber;
            // "Success:42" gives Data 42; "Success:" alone, "Success:x" or any other text leaves
            // Data at 0 and puts the whole answer into ErrorMessage.
            if (!answer.StartsWith("Success:") || !int.TryParse(answer.Substring("Success:".Length), out appNumber))
            {
                result.ErrorMessage = "The Xerox server gave an answer that is not a registration: " + answer;
                return result;
            }
            result.Data = appNumber;
            return result;
        }

        public async Task<APIResult> UnregisterAsync(string iumXeroxServer, MFPAuthInfo authInfo)
        {
            var result = new APIResult();
            // The answer text is discarded; the outcome is only what PostAsync recorded on the
            // result.
            await DeviceServerRequest.PostAsync(iumXeroxServer, "unregister", authInfo, null, result).ConfigureAwait(false);
            return result;
        }
    }
}
