#region Using Statements
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
#endregion Using Statements

namespace BrareTra.RALNOTEC.ClientServices
{
	/// <summary>
	/// Extends the release-job contract with copier sessions, custom fields and job saving, so a
	/// copier client can release held jobs and also record usage.
	/// </summary>
	public interface ICopierWebApiService : IReleaseJobWebApiService, IWebApiService
	{
		/// <summary>
		/// Checks to see if the copier service can be reached
		/// </summary>
		/// <returns>APIResult object indicating success or failure</returns>
		Task<APIResult> CanReachAsync();

		/// <summary>
		/// Gets the common settings that apply to this API
		/// Requestor can be a client or a Copier workflow
		/// </summary>
		/// <returns>APIResult object with the CommonSettings</returns>
		Task<APIResult<CommonSettings>> GetSettingsAsync();

		/// <summary>
		/// Gets the basic information about the user associated with this API
		/// </summary>
		/// <returns>APIResult object with the basic information</returns>
		Task<APIResult<User>> GetUserAsync();

		/// <summary>
		/// Gets the custom information about the user associated with this API
		/// </summary>
		/// <returns>APIResult object with the user custom information</returns>
		Task<APIResult<UserInfo>> GetUserInfoAsync();

		/// <summary>
		/// Gets the user session information about the user associated with this API
		/// Used by copier
		/// </summary>
		/// <returns>APIResult object with the user session information</returns>
		Task<APIResult<UserSession>> GetUserSessionAsync();

		/// <summary>
		/// Registers a card credential to a user
		/// </summary>
		/// <param name="credentials">The card reader result</param>
		/// <returns>APIResult indicating success or failure</returns>
		Task<APIResult> RegisterCardAsync(CardCredentials credentials);

		/// <summary>
		/// Sets a new PIN password for a user. PIN Auth Types only
		/// </summary>
		/// <param name="newPassword">The new PIN</param>
		/// <returns>APIResult indicating success of failure</returns>
		Task<APIResult> SetPINPasswordAsync(string newPassword);

		/// <summary>
		/// Gets a list of all paper sizes configured for pricing.
		/// Used by copier
		/// </summary>
		/// <returns>APIResult object with a list of all paper sizes</returns>
		Task<APIResult<List<PricingPaperSize>>> GetAllPaperSizesAsync();

		/// <summary>
		/// Gets the list of custom value fields
		/// Used by copier
		/// </summary>
		/// <returns>APIResult object with list of custom value fields</returns>
		Task<APIResult<List<CustomField>>> GetCustomFieldsAsync();

		/// <summary>
		/// Gets the list of values for a custom field
		/// Used by copier
		/// </summary>
		/// <param name="fieldId">ID of the custom field</param>
		/// <param name="parentValueId">ID of the parent field value (for linked fields) or 0</param>
		/// <returns>APIResult object with a list of custom value field values</returns>
		Task<APIResult<List<CustomFieldValue>>> GetCustomFieldValuesAsync(int fieldId, int parentValueId);

		/// <summary>
		/// Gets a value of a custom field
		/// Used by copier
		/// </summary>
		/// <param name="fieldId">ID of the custom field</param>
		/// <param name="valueID">ID of the custom field value</param>
		/// <returns>APIResult object with the custom field value</returns>
		Task<APIResult<CustomFieldValue>> GetCustomFieldValueAsync(int fieldId, int valueId);

		/// <summary>
		/// Gets a value of a custom field using its code
		/// Used by copier
		/// </summary>
		/// <param name="fieldId">ID of the custom field</param>
		/// <param name="parentValueId">ID of the parent field value (for linked fields) or 0</param>
		/// <param name="code">Value code</param>
		/// <returns>APIResult object with the custom field value</returns>
		Task<APIResult<CustomFieldValue>> GetCustomFieldValueAsync(int fieldId, int parentValueId, string code);

		/// <summary>
		/// Gets a value/values for the available values of a custom field
		/// Used by copier 
		/// </summary>
		/// <param name="search">CustomFieldValueSearch object</param>
		/// <returns>APIResult object with the CustomFieldValueSearch object</returns>
		Task<APIResult<CustomFieldValueSearch>> GetCustomFieldValuesAsync(CustomFieldValueSearch search);

		/// <summary>
		/// Gets the information about a copier using its type and key
		/// Used by copier
		/// </summary>
		/// <param name="copierType">PACopierType</param>
		/// <param name="copierKey">copier key</param>
		/// <returns>APIResult object with the Copier object</returns>
		Task<APIResult<Copier>> GetCopierAsync(PACopierType copierType, string copierKey);

		/// <summary>
		/// Gets copier session information for this copier, using its type and key
		/// Used by copier
		/// </summary>
		/// <param name="copierType">PACopierType</param>
		/// <param name="copierKey">copier key</param>
		/// <returns>APIResult object with the CopierSession object</returns>
		Task<APIResult<CopierSession>> GetCopierSessionAsync(PACopierType copierType, string copierKey);

		/// <summary>
		/// Gets information for all copiers. If a parent name is specified will only return
		/// information for copiers with the specified parent
		/// Used by copier
		/// </summary>
		/// <param name="copierType">copier type</param>
		/// <param name="parentName">parent copier name, blank for all copiers</param>
		/// <returns>APIResult object with the list of copiers</returns>
		Task<APIResult<List<Copier>>> GetCopiersAsync(PACopierType copierType, string parentName);

		/// <summary>
		/// Sends a job and associated copier activity to the server to be saved to the database
		/// Used by copier
		/// </summary>
		/// <param name="toSave">the Job object to save</param>
		/// <returns>the SaveResult object from the job</returns>
		Task<APIResult<UserAllowance>> SaveJobAsync(Job toSave);
	}
}
