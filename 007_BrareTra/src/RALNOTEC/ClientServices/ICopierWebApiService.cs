/*
 * Declares the web API calls a copier client makes, combining the shared authorization members of
 * IWebApiService with the release-job operations of IReleaseJobWebApiService. Every call is
 * asynchronous and wraps its outcome in an APIResult, with a typed payload where data comes back.
 */
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ClientServices
{
    public interface ICopierWebApiService : IWebApiService, IReleaseJobWebApiService
    {
        Task<APIResult> CanReachAsync();
        Task<APIResult<CommonSettings>> GetSettingsAsync();
        Task<APIResult<User>> GetUserAsync();
        Task<APIResult<UserInfo>> GetUserInfoAsync();
        Task<APIResult<UserSession>> GetUserSessionAsync();
        Task<APIResult> RegisterCardAsync(CardCredentials credentials);
        Task<APIResult> SetPINPasswordAsync(string newPassword);

        Task<APIResult<List<PricingPaperSize>>> GetAllPaperSizesAsync();
        Task<APIResult<List<CustomField>>> GetCustomFieldsAsync();
        /// <summary>
        /// GetCustomFieldValuesAsync has two overloads: this one takes a field id and a parent
        /// value id, and the other takes a CustomFieldValueSearch and returns a result of that same
        /// type.
        /// </summary>
        Task<APIResult<List<CustomFieldValue>>> GetCustomFieldValuesAsync(int fieldId, int parentValueId);
        Task<APIResult<CustomFieldValue>> GetCustomFieldValueAsync(int fieldId, int valueId);
        Task<APIResult<CustomFieldValue>> GetCustomFieldValueAsync(int fieldId, int parentValueId, string code);
        Task<APIResult<CustomFieldValueSearch>> GetCustomFieldValuesAsync(CustomFieldValueSearch search);
 
        /// <summary>
        /// Copier lookups are keyed by a PACopierType together with a string key or a parent name.
        /// </summary>
        Task<APIResult<Copier>> GetCopierAsync(PACopierType copierType, string copierKey);
        Task<APIResult<CopierSession>> GetCopierSessionAsync(PACopierType copierType, string copierKey);
        Task<APIResult<List<Copier>>> GetCopiersAsync(PACopierType copierType, string parentName);

        Task<APIResult<UserAllowance>> SaveJobAsync(Job toSave);
    }
}
