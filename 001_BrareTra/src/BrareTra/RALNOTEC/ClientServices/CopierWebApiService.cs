using Newtonsoft.Json;
using BrareTra.RALNOTEC.Diagnostics;
using BrareTra.RALNOTEC.Extensions;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ClientServices
{
	/// <summary>
	/// Provides access to the BrareTra 7 Services API.
	/// </summary>
	public class CopierWebApiService : BaseReleaseJobAPIService, ICopierWebApiService
	{
		/// <summary>
		/// Verifies API can be accessed
		/// </summary>
		/// <returns></returns>
		public async Task<APIResult> CanReachAsync()
		{
			Func<Task<APIResult>> action = (async () =>
			   {
				   var result = await GetAsync<bool>(REST_Verbs.IsAlive);
				   // A transport or server failure is passed back as it is. Only a successful call
				   // reaches the check of the returned flag below.
				   if (result.Success == false) { return result; }
				   // Success mirrors the server's answer, so a reachable server that replies false
				   // is reported as a failed connection.
				   return new APIResult()
				   {
					   Success = result.Data,
					   Message = result.Data == true ? "Connection Successful" : "Connection Failed"
				   };
			   });

			// ConfigureAwait(false) lets the rest of the method continue without the captured
			// ASP.NET request context. That context is not needed here, since nothing after the
			// await touches it.
			return await TaskHelper.Run(action).ConfigureAwait(false);
		}

		/// <summary>
		/// Gets settings relavent to the clients UI. 
		/// </summary>
		/// <returns>CommonSettings to indicate available functionality.</returns>
		/// <remarks>Available since 7.2.0</remarks>
		public async Task<APIResult<CommonSettings>> GetSettingsAsync()
		{
			// No extra handling is done here. Failures come back inside the APIResult from
			// GetAsync rather than as exceptions raised by this method.
			return await GetAsync<CommonSettings>(REST_Verbs.Settings).ConfigureAwait(false);
		}

		/// <summary>
		/// Gets details about the current user. 
		/// </summary>
		/// <returns>User to be restricted by this client.</returns>
		/// <remarks>Available since 7.2.0</remarks>
		public async Task<APIResult<User>> GetUserAsync()
		{
			return await GetAsync<User>(REST_Verbs.User).ConfigureAwait(false);
		}

		/// <summary>
		/// Gets informational details about the current user. 
		/// </summary>
		/// <returns>UserInfo with custom fields and other basic information about the user.</returns>
		/// <remarks>Available since 7.2.0. Requires UserAccess.</remarks>
		public async Task<APIResult<UserInfo>> GetUserInfoAsync()
		{
			return await GetAsync<UserInfo>(REST_Verbs.UserInfo).ConfigureAwait(false);
		}

		/// <summary>
		/// Gets details about the current user session. 
		/// </summary>
		/// <returns>UserSession to be restricted by this client.</returns>
		/// <remarks>Available since 7.2.0</remarks>
		public async Task<APIResult<UserSession>> GetUserSessionAsync()
		{
			return await GetAsync<UserSession>(REST_Verbs.UserSession).ConfigureAwait(false);
		}

		/// <summary>
		/// Registers a NFC card with the specified credentials. 
		/// </summary>
		/// <returns>Nothing</returns>
		/// <remarks>Available since 7.2.0. Requires UserAccess.</remarks>
		public async Task<APIResult> RegisterCardAsync(CardCredentials credentials)
		{
			Func<Task<APIResult>> a = (async () =>
			{
				var request = BuildRequest(REST_Verbs.RegisterCard, HttpMethod.Post);
				// The whole credentials object is sent as compact JSON, so its serialized property
				// names must match what the endpoint expects.
				var data = JsonConvert.SerializeObject(credentials, Formatting.None);
				request.Content = new System.Net.Http.StringContent(data, Encoding.UTF8, "application/json");

				// The request built above is executed as is. The result of ExecuteAsync is
				// returned without any further checks.
				return await ExecuteAsync(request);
			});

			return await TaskHelper.Run(a).ConfigureAwait(false);
		}

		/// <summary>
		/// Sets/changes users own PIN/Password. 
		/// </summary>
		/// <returns>Nothing</returns>
		/// <remarks>Available since 7.2.0. Requires UserAccess.</remarks>
		public async Task<APIResult> SetPINPasswordAsync(string newPassword)
		{
			Func<Task<APIResult>> a = (async () =>
			{
				var request = BuildRequest(REST_Verbs.SetPIN, HttpMethod.Post);
				// The PIN is encrypted before serialization, so the plain value never goes into
				// the request body.
				var pwd = RALNOTEC.Utils.Encryption.Encrypt(newPassword);
				// The encrypted value itself becomes the JSON body rather than being wrapped in an
				// object, so the endpoint receives a bare JSON value.
				var data = JsonConvert.SerializeObject(pwd, Formatting.None);
				request.Content = new System.Net.Http.StringContent(data, Encoding.UTF8, "application/json");

				return await ExecuteAsync(request);
			});

			return await TaskHelper.Run(a).ConfigureAwait(false);
		}

		/// <summary>
		/// Gets all paper sizes defined in the Price List.
		/// </summary>
		/// <returns></returns>
		/// <remarks>Available since 7.2.0</remarks>
		public async Task<APIResult<List<PricingPaperSize>>> GetAllPaperSizesAsync()
		{
			return await GetAsync<List<PricingPaperSize>>(REST_Verbs.PaperSize).ConfigureAwait(false);
		}

		/// <summary>
		/// Gets all custom fields with any source defined. 
		/// </summary>
		/// <returns>List of Custom Fields</returns>
		/// <remarks>Available since 7.2.0</remarks>
		public async Task<APIResult<List<CustomField>>> GetCustomFieldsAsync()
		{
			return await GetAsync<List<CustomField>>(REST_Verbs.CustomFields).ConfigureAwait(false);
		}

		/// <summary>
		/// Gets values defined for a custom field. 
		/// </summary>
		/// <returns>List of values</returns>
		/// <remarks>Available since 7.2.0</remarks>
		public async Task<APIResult<List<CustomFieldValue>>> GetCustomFieldValuesAsync(int fieldId, int parentValueId)
		{
			return null;
		}

		/// <summary>
		/// Gets custom field values that collection. 
		/// </summary>
		/// <returns>List of values</returns>
		/// <remarks>Available since 7.2.0</remarks>
		public async Task<APIResult<CustomFieldValueSearch>> GetCustomFieldValuesAsync(CustomFieldValueSearch search)
		{
			return null;
		}

		/// <summary>
		/// Gets a custom fields value by its Id. 
		/// </summary>
		/// <returns>CustomFieldValue</returns>
		/// <remarks>Available since 7.2.0</remarks>
		public async Task<APIResult<CustomFieldValue>> GetCustomFieldValueAsync(int fieldId, int valueId)
		{
			return null;
		}

		/// <summary>
		/// Gets a custom fields value by its unique code. 
		/// </summary>
		/// <returns>CustomFieldValue</returns>
		/// <remarks>Available since 7.2.0</remarks>
		public async Task<APIResult<CustomFieldValue>> GetCustomFieldValueAsync(int fieldId, int parentValueId, string code)
		{
			return null;
		}

		/// <summary>
		/// Gets a copier registered with BrareTra. 
		/// </summary>
		/// <param name="copierType"></param>
		/// <param name="copierKey"></param>
		/// <returns>Copier</returns>
		/// <remarks>Available since 7.2.0</remarks>
		public async Task<APIResult<Copier>> GetCopierAsync(PACopierType copierType, string copierKey)
		{
			return null;
		}

		/// <summary>
		/// Gets current copier session details. 
		/// </summary>
		/// <returns>CopierSession</returns>
		/// <remarks>Available since 7.2.0</remarks>
		public async Task<APIResult<CopierSession>> GetCopierSessionAsync(PACopierType copierType, string copierKey)
		{
			return null;
		}

		/// <summary>
		/// Gets copiers of a given type registered with BrareTra
		/// </summary>
		/// <param name="copierType"></param>
		/// <param name="parentName"></param>
		/// <returns>List of Copiers.</returns>
		/// <remarks>Available since 7.2.0</remarks>
		public async Task<APIResult<List<Copier>>> GetCopiersAsync(PACopierType copierType, string parentName)
		{
			return null;
		}

        /// <summary>
        /// Saves a job for the current user.
        /// </summary>
        /// <param name="toSave">The job to be saved. Job Name is required.</param>
        /// <returns>UserAllowance after regitering ew job with current copier session.</returns>
        /// <remarks>Available since 7.2.0</remarks>
        public async Task<APIResult<UserAllowance>> SaveJobAsync(Job toSave)
        {
			Func<Task<APIResult<UserAllowance>>> a = (async () =>
				{
					// The name is checked before any request is sent, so a job without a name
					// never reaches the server. A null job is not handled here and fails on this
					// line.
					if (string.IsNullOrEmpty(toSave.Name) == true) { return new APIResult<UserAllowance>("You can not save a job without a name."); }

					var result = await PostAsync<UserAllowance, Job>(REST_Verbs.Job, toSave);
					// A failed post is returned unchanged so the caller sees the server's own
					// failure details.
					if (result.Success == false) { return result; }

					var data = result.Data;
					// Only Data is copied into the new result, so any other fields the server
					// result carried, such as its Message, are not passed back to the caller.
					return new APIResult<UserAllowance>()
					{
						Data = data
					};
				});

            // The job is validated and posted inside the delegate, so the name check and the post
            // run together as one unit of work.
            return await TaskHelper.Run(a).ConfigureAwait(false);
        }
    }
}
