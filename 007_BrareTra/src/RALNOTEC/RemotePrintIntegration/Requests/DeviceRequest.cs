/*
 * Wraps calls to a remote device service. Each method builds its URL from the inherited Url and
 * hands a body and token to the inherited JSON helpers. Add, update and delete also put
 * OrganizationKey into the path. DeviceExistsAsync is built on GetDeviceAsync.
 */
using Newtonsoft.Json;
using BrareTra.RALNOTEC.RemotePrintIntegration.Extensions;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
	public class DeviceRequest : BaseRequest
	{

		/// <summary>
		/// Needed before add, update or delete; if it is null, the interpolated segment is empty
		/// and the path becomes Url + "//devices/add".
		/// </summary>
		public string OrganizationKey { get; set; }

		public string Serialize()
		{
			return JsonConvert.SerializeObject(this, new GeometryJsonConverter());
		}

		public async Task<bool> DeviceExistsAsync(string token, string deviceName)
		{
			var device = await this.GetDeviceAsync(token, deviceName);

			// A missing device, or one with a null or empty name, counts as absent, so an empty
			// deviceName never yields true.
			if (device == null || string.IsNullOrEmpty(device.Name))
				return false;

			// The string == here is an exact, case-sensitive ordinal comparison of the returned
			// name with the requested one.
			return device.Name == deviceName;
		}

		public async Task<Device> GetDeviceAsync(string token, string deviceName)
		{
			return await this.PostJsonAsync<Device>($"{this.Url}/devices/get", new Dictionary<string, string>()
			{
				{ "DeviceName", deviceName }
			}, token);
		}

		public async Task<List<Device>> GetDevicesAsync(string token)
		{
			return await this.PostJsonAsync<List<Device>>($"{this.Url}/devices/add", null, token);
		}

		public async Task<ApiResponse<bool>> AddDeviceAsync(Device device, string token)
		{
			return await this.PostJsonAsync<ApiResponse<bool>>($"{this.Url}/{OrganizationKey}/devices/add", device, token);
		}

		public async Task<bool> UpdateDeviceAsync(Device device, string token)
		{
			return await this.PostJsonAsync<bool>($"{this.Url}/{OrganizationKey}/devices/update", device, token);
		}

		public async Task<ApiResponse<string[]>> DeleteDeviceAsync(string deviceName, string token)
		{
			// The name is sent twice: escaped in the query string, where null becomes empty, and
			// unescaped in the body dictionary.
			return await this.DeleteJsonAsync<ApiResponse<string[]>>($"{this.Url}/{OrganizationKey}/devices/DeleteOrgDeviceBySopName?deviceSopName={Uri.EscapeDataString(deviceName ?? string.Empty)}", new Dictionary<string, string>()
			{
				{ "DeviceName", deviceName }
			}, token);
		}

		public override string ToString()
		{
			return $"{this.Url}/{OrganizationKey}/add";
		}
	}
}
