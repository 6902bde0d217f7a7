/*
 * Posts a mobile job to the secure endpoint through the inherited HTTP client and returns the
 * server's submit result. The request body and response are serialized with the shared
 * jsonSettings.
 */
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Contracts.LobbyQueues;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Utilities;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ClientServices
{
	public class SecureWebApiService : BaseAPIService, ISecureWebApiService
	{

		public async Task<APIResult<SecureSubmitResult>> SubmitMobileJobAsync(MobileJob toSubmit)
		{
			string uri = $"api/secure/mobilejob";

			return await httpClient.PostResourceAsync<MobileJob, SecureSubmitResult>(toSubmit, uri, jsonSettings).ConfigureAwait(false);
		}

	}
}
