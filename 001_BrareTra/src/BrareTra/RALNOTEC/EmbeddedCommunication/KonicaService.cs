using System;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    /// <summary>
    /// The Konica Minolta client of the admin site's KM screen, written from its caller: it reaches a
    /// KM device through the Konica (IUM) server that manages it (DeviceServerRequest); a registration's
    /// outcome is "Success:{app number}" or "AuthPresent".
    /// </summary>
    public class KonicaService : IKonicaService
    {
        public async Task<APIResult<string>> GetSerialNumberAsync(string iumKMServer, MFPAuthInfo authInfo)
        {
            var result = new APIResult<string>();
            result.Data = await DeviceServerRequest.PostAsync(iumKMServer, "serialnumber", authInfo, null, result).ConfigureAwait(false);
            return result;
        }

        public async Task<APIResult<KonicaRegResult>> RegisterAsync(string iumKMServer, KonicaRegInfo regInfo)
        {
            var result = new APIResult<KonicaRegResult>();
            var answer = await DeviceServerRequest.PostAsync(iumKMServer, "register", regInfo, regInfo.CheckExistingAuth, result).ConfigureAwait(false);
            if (answer == null)
                return result;
            var parts = answer.Split(':');
            KonicaRegResultType type;
            int appNumber = 0;
            if (!Enum.TryParse(parts[0], out type) || (parts.Length > 1 && !int.TryParse(parts[1], out appNumber)))
            {
                result.ErrorMessage = "The Konica server gave an answer that is not a registration: " + answer;
                return result;
            }
            result.Data = new KonicaRegResult { Result = type, AppNumber = appNumber };
            return result;
        }

        public async Task<APIResult> UnregisterAsync(string iumKMServer, MFPAuthInfo authInfo)
        {
            var result = new APIResult();
            await DeviceServerRequest.PostAsync(iumKMServer, "unregister", authInfo, null, result).ConfigureAwait(false);
            return result;
        }
    }
}
