/*
 * Wraps a print service's device endpoints as async calls. Each method builds a path from its
 * arguments and passes it, with an HTTP verb, the token and an optional body, to the inherited
 * MakeRequestAsync. It then either returns the ApiResponse or reduces it to a simpler value. The
 * read methods turn every non-OK or empty response into null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;
using BrareTra.RALNOTEC.RemotePrintIntegration.Helpers;
using System.Collections.Generic;
using System.Net;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    public class DeviceRequest : BaseRequest
    {
        private string _organizationKey;
        /// <summary>
        /// Header is only replaced when one is already set. On an instance whose Header is null,
        /// the key is stored but no organization header is produced.
        /// </summary>
        public string OrganizationKey { get { return _organizationKey; } set { _organizationKey = value; if (Header != null) Header = new OrganizationHeader { Organization = value }.Serialize(); } }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
 
        /// <summary>
        /// Checks whether a device with the given name exists for the organization
        /// </summary>
        public async Task<bool> DeviceExistsAsync(string token, string deviceName)
        {
            // Any failure, not just a missing device, gives false here, because GetDeviceAsync
            // returns null for every non-OK or empty response.
            var device = await GetDeviceAsync(token, deviceName);
            return device != null;
        }

        /// <summary>
        /// Gets the summary of the device with the given name, or null if it could not be retrieved
        /// </summary>
        public async Task<Device> GetDeviceAsync(string token, string deviceName)
        {
            var apiResponse = await MakeRequestAsync<Device>(HttpType.Get, $"/devices/{deviceName}/summary", false, token);

            if (apiResponse.StatusCode == HttpStatusCode.OK && apiResponse.ResponseObject != null)
                return apiResponse.ResponseObject;

            return null;
        }

        public async Task<List<Device>> GetDevicesAsync(string token)
        {
            // This follows the same rule of OK status and non-null body as GetDeviceAsync. An
            // empty list from the server is returned as is, which is distinct from null.
            var apiResponse = await MakeRequestAsync<List<Device>>(HttpType.Get, $"/summary/devices", false, token);
            if (apiResponse.StatusCode == HttpStatusCode.OK && apiResponse.ResponseObject != null)
                return apiResponse.ResponseObject;

            return null;
        }

        [SuppressMessage("ReSharper", "SpecifyACultureInStringConversionExplicitly")]
        public async Task<ApiResponse<bool>> AddDeviceAsync(Device device, string token)
        {
            return await MakeRequestAsync<bool>(HttpType.Post, $"/devices", true, token, device);
        }

        [SuppressMessage("ReSharper", "SpecifyACultureInStringConversionExplicitly")]
        public async Task<bool> UpdateDeviceAsync(Device device, string token)
        {
            // The device name, encrypted queue id and connector id all go into the path, and the
            // device is also sent as the body. Only the status code decides the result; the
            // returned bool is not read.
            var apiResponse = await MakeRequestAsync<bool>(HttpType.Put, $"/devices/{device.DeviceName}/{device.EncryptedQueueId}/{device.ConnectorId}", true, token, device);
            return apiResponse.StatusCode == HttpStatusCode.OK;
        }

        [SuppressMessage("ReSharper", "SpecifyACultureInStringConversionExplicitly")]
        public async Task<ApiResponse<string[]>> DeleteDeviceAsync(string deviceName, string token)
        {
            // The path begins with the device name, and the body wraps that same name in a
            // one-element Ids array.
            return await MakeRequestAsync<string[]>(HttpType.Delete, $"/{deviceName}/delete", true, token, new { Ids = new[] { deviceName } });
        }

        public override string ToString()
        {
            var lines = new[]
            {
                $"DeviceRequest: {JsonConvert.SerializeObject(this)}"
            };

            return string.Join(System.Environment.NewLine, lines);
        }
    }
}
