/*
 * Calls a tenant device-access endpoint through the base RestClient, with one method per read, add
 * or delete operation. Each method builds a new DeviceAccessHeader, sets it up, and passes its
 * string form with the caller's token to RestClient's GET, POST or DELETE. The read methods reduce
 * the response to a list or a bool, while the write methods return the ApiResponse as it comes
 * back. ToString gives EndPoint.
 */
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Common.Helpers;
using BrareTra.RALNOTEC.RemotePrintIntegration.Constants;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    public class DeviceAccessRequest : BaseRequest
    {
        #region Private

        private string _deviceNameHeaderFieldName = "DeviceName";

        /// <summary>
        /// Reads and writes this request's own header store under the same key name that
        /// DeviceAccessHeader uses for DeviceName.
        /// </summary>
        private string DeviceName
        {
            get { return this.GetHeaderField(_deviceNameHeaderFieldName); }
            set { this.SetHeaderField(_deviceNameHeaderFieldName, value); }
        }

        #endregion Private

        #region Public

        public string Serialize()
        {
            return this.SerializeInternal();
        }

        /// <summary>
        /// GET a list of device's name from tenant.
        /// </summary>
        public async Task<List<string>> GetDeviceNamesAsync(string token, string userEmail)
        {
            // Only UserEmail is set on this header, so DeviceName stays unset.
            var deviceAccessHeader = new DeviceAccessHeader
            {
                UserEmail = userEmail
            };

            var tenantDeviceNames = await this.RestClient.GetAsync<List<string>>(token, deviceAccessHeader.ToString());
            // Copying into a new list means a null response becomes an empty list, so callers
            // never receive null.
            List<string> deviceNames = new List<string>();
            if (tenantDeviceNames != null)
            {
                deviceNames.AddRange(tenantDeviceNames);
            }

            return deviceNames;
        }

        /// <summary>
        /// Check if the user has the device in the tenant
        /// </summary>
        /// <returns>True - The device is in the tenant. Otherwise - False</returns>
        public async Task<bool> UserHasDeviceAccessAsync(string token, string userEmail, string deviceName)
        {
            var deviceAccessHeader = new DeviceAccessHeader
            {
                UserEmail = userEmail
            };

            var deviceAccesses = await RestClient.GetAsync<List<DeviceAccess>>(token, deviceAccessHeader.ToString());
            // The match ignores case because both sides are upper-cased: 'lab-01' and 'LAB-01'
            // both become 'LAB-01', which gives true. A null list from the service gives false
            // through the ?? fallback.
            return (deviceAccesses?.Any(x => x.DeviceName.ToUpper().Equals(deviceName.ToUpper())) ?? false);
        }

        /// <summary>
        /// POST a user's device access
        /// </summary>
        public async Task<ApiResponse<bool>> AddDeviceAccessAsync(string token, DeviceAccess deviceAccess)
        {
            var header = new DeviceAccessHeader();
            // Three response header fields are selected here (Summary, RequestId and Status),
            // whereas the other write methods select only Summary and RequestId.
            header.SetAllFields(ApiResponseHeaderFieldType.Summary, ApiResponseHeaderFieldType.RequestId, ApiResponseHeaderFieldType.Status);

            return await this.RestClient.PostAsync<DeviceAccess, bool>(token, header.ToString(), deviceAccess);
        }

        /// <summary>
        /// POST multiple users device access
        /// </summary>
        public async Task<ApiResponse<string[]>> AddMultipleUsersDeviceAccessAsync(string token, string deviceName, List<string> userEmails = null)
        {
            var deviceAccessHeader = new DeviceAccessHeader();
            deviceAccessHeader.SetAllFields(ApiResponseHeaderFieldType.Summary, ApiResponseHeaderFieldType.RequestId);

            // The posted body carries only the device name.
            var postData = new DeviceAccess { DeviceName = deviceName };
            return await this.RestClient.PostAsync<DeviceAccess, string[]>(token, deviceAccessHeader.ToString(), postData);
        }

        /// <summary>
        /// DELETE a user's device access
        /// </summary>
        public async Task<ApiResponse<string[]>> DeleteDeviceAccessAsync(string token, DeviceAccess deviceAccess)
        {
            var header = new DeviceAccessHeader();
            header.SetAllFields(ApiResponseHeaderFieldType.Summary, ApiResponseHeaderFieldType.RequestId);

            // The service's ApiResponse is returned as is, with no result checking here.
            return await this.RestClient.DeleteAsync<DeviceAccess, string[]>(token, header.ToString(), deviceAccess);
        }

        /// <summary>
        /// DELETE multiple users device access
        /// </summary>
        public async Task<ApiResponse<string[]>> DeleteMultipleUsersDeviceAccessAsync(string token, string deviceName, List<string> userEmails)
        {
            var header = new DeviceAccessHeader();
            header.SetAllFields(ApiResponseHeaderFieldType.Summary, ApiResponseHeaderFieldType.RequestId);

            // As in the multiple-user POST, the body is a DeviceAccess holding only DeviceName.
            var deleteData = new DeviceAccess { DeviceName = deviceName };
            return await this.RestClient.DeleteAsync<DeviceAccess, string[]>(token, header.ToString(), deleteData);
        }

        #endregion Public

        /// <summary>
        /// Returning EndPoint makes the request's endpoint its string form.
        /// </summary>
        public override string ToString()
        {
            return this.EndPoint;
        }
    }
}
