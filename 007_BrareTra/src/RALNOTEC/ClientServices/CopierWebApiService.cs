/*
 * Exposes copier-side operations by forwarding each call to the method of the same name on
 * L.Client.Shell. These include reachability, settings, user and session data, card and PIN
 * registration, paper sizes, custom fields, copier lookup and job saving. No method adds
 * validation, caching or result mapping: arguments pass through unchanged and the awaited
 * APIResult is returned as is. Nothing is caught, so any exception from a forwarded call reaches
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Declares no fields, so it keeps no state of its own beyond what BaseReleaseJobAPIService
    /// holds.
    /// </summary>
    public class CopierWebApiService : BaseReleaseJobAPIService, ICopierWebApiService, IReleaseJobWebApiService, IWebApiService
    {
        #region Interface ICopierWebApiService

        /// <summary>
        /// ConfigureAwait(false), used in every method here, resumes without the captured
        /// synchronization context, so a caller blocking on the task from a UI thread does not
        /// stall the continuation.
        /// </summary>
        public async Task<APIResult> CanReachAsync()
        {
            return await L.Client.Shell.CanReachAsync().ConfigureAwait(false);
        }

        public async Task<APIResult<CommonSettings>> GetSettingsAsync()
        {
            return await L.Client.Shell.GetSettingsAsync().ConfigureAwait(false);
        }

        public async Task<APIResult<User>> GetUserAsync()
        {
            return await L.Client.Shell.GetUserAsync().ConfigureAwait(false);
        }

        public async Task<APIResult<UserInfo>> GetUserInfoAsync()
        {
            return await L.Client.Shell.GetUserInfoAsync().ConfigureAwait(false);
        }

        public async Task<APIResult<UserSession>> GetUserSessionAsync()
        {
            return await L.Client.Shell.GetUserSessionAsync().ConfigureAwait(false);
        }

        public async Task<APIResult> RegisterCardAsync(CardCredentials credentials)
        {
            return await L.Client.Shell.RegisterCardAsync(credentials).ConfigureAwait(false);
        }

        /// <summary>
        /// The new password string is forwarded as given; this method neither checks nor changes
        /// it.
        /// </summary>
        public async Task<APIResult> SetPINPasswordAsync(string newPassword)
        {
            return await L.Client.Shell.SetPINPasswordAsync(newPassword).ConfigureAwait(false);
        }

        public async Task<APIResult<List<PricingPaperSize>>> GetAllPaperSizesAsync()
        {
            return await L.Client.Shell.GetAllPaperSizesAsync().ConfigureAwait(false);
        }

        public async Task<APIResult<List<CustomField>>> GetCustomFieldsAsync()
        {
            return await L.Client.Shell.GetCustomFieldsAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// This overload selects values by field id and parent value id; the next one takes a
        /// CustomFieldValueSearch and returns a result of that same type.
        /// </summary>
        public async Task<APIResult<List<BrareTra.RALNOTEC.Models.CustomFieldValue>>> GetCustomFieldValuesAsync(int fieldId, int parentValueId)
        {
            return await L.Client.Shell.GetCustomFieldValuesAsync(fieldId, parentValueId).ConfigureAwait(false);
        }

        public async Task<APIResult<CustomFieldValueSearch>> GetCustomFieldValuesAsync(CustomFieldValueSearch search)
        {
            return await L.Client.Shell.GetCustomFieldValuesAsync(search).ConfigureAwait(false);
        }

        /// <summary>
        /// Fetches one value by its value id; the overload below finds it by parent value id plus a
        /// code string instead.
        /// </summary>
        public async Task<APIResult<BrareTra.RALNOTEC.Models.CustomFieldValue>> GetCustomFieldValueAsync(int fieldId, int valueId)
        {
            return await L.Client.Shell.GetCustomFieldValueAsync(fieldId, valueId).ConfigureAwait(false);
        }

        public async Task<APIResult<BrareTra.RALNOTEC.Models.CustomFieldValue>> GetCustomFieldValueAsync(int fieldId, int parentValueId, string code)
        {
            return await L.Client.Shell.GetCustomFieldValueAsync(fieldId, parentValueId, code).ConfigureAwait(false);
        }

        public async Task<APIResult<BrareTra.RALNOTEC.Models.Copier>> GetCopierAsync(BrareTra.RALNOTEC.Models.PACopierType copierType, string copierKey)
        {
            return await L.Client.Shell.GetCopierAsync(copierType, copierKey).ConfigureAwait(false);
        }

        public async Task<APIResult<CopierSession>> GetCopierSessionAsync(BrareTra.RALNOTEC.Models.PACopierType copierType, string copierKey)
        {
            return await L.Client.Shell.GetCopierSessionAsync(copierType, copierKey).ConfigureAwait(false);
        }

        /// <summary>
        /// Unlike the two single-copier lookups above, which take a copier key, this lookup takes a
        /// parent name.
        /// </summary>
        public async Task<APIResult<List<BrareTra.RALNOTEC.Models.Copier>>> GetCopiersAsync(BrareTra.RALNOTEC.Models.PACopierType copierType, string parentName)
        {
            return await L.Client.Shell.GetCopiersAsync(copierType, parentName).ConfigureAwait(false);
        }

        /// <summary>
        /// The result carries a UserAllowance, not the saved Job.
        /// </summary>
        public async Task<APIResult<UserAllowance>> SaveJobAsync(Job toSave)
        {
            return await L.Client.Shell.SaveJobAsync(toSave).ConfigureAwait(false);
        }
        #endregion
    }
}
