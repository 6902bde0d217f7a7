using System;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
	/// <summary>
	/// WEB API Service implementation for secure related functionality
	/// </summary>
	public class SecureWebApiService : BaseAPIService, ISecureWebApiService
	{
		public SecureWebApiService(string uri)
			: base(uri)
		{
		}

		/// <summary>
		/// Submits secure mobile job using web api target
		/// </summary>
		/// <param name="toSubmit">The mobile job information holder instance</param>
		/// <returns>ApiResult containing success flag and instance of SecureSubmitResult type</returns>
		public async Task<APIResult<SecureSubmitResult>> SubmitMobileJobAsync(MobileJob toSubmit)
		{
			// The message below is prefixed whether or not the post succeeded.
			APIResult<SecureSubmitResult> proxyRes = await PostToUrlAsync<SecureSubmitResult, MobileJob>(new Uri(API_SERVICE_URL + "mobilejobs/ProcessMobileJobAsync"), toSubmit);
			proxyRes.Message = "There was an error submitting mobile job using target web api [" + API_SERVICE_URL + "]. " + proxyRes.Message;

			return proxyRes;
		}

	}
}
