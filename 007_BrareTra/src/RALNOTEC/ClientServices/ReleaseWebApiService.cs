/*
 * Implements the release-queue client over the inherited HTTP client and JSON settings. Payload
 * downloads stream into a caller-supplied destination, and queue reads build their routes from the
 * rsnRelease resource specs.
 */
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Contracts.ReleaseQueues;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ClientServices
{
	public class ReleaseWebApiService : BaseReleaseJobAPIService, IReleaseWebApiService
	{
		public async Task<APIResult> GetPayloadForJobAsync(string jobIdentifier, Stream destination)
		{
			string uriPath = "api/releasequeue/payload/" + jobIdentifier;

			// The payload is awaited inside the using block, so the response stays undisposed
			// until ProcessPayLoad has finished with it.
			using (var response = await httpClient.GetAsync(uriPath).ConfigureAwait(false))
			{
				return await ProcessPayLoad(response, destination).ConfigureAwait(false);
			}
		}


		public async Task<APIResult<ReleaseQueue>> GetReleaseQueueAsync(int queueId)
		{
			// The route comes from the single-resource spec for queueId, and the body is
			// deserialized with the shared jsonSettings.
			return await httpClient.GetResourceAsync<ReleaseQueue>(rsnRelease.GetSingleResourceSpec(queueId), jsonSettings).ConfigureAwait(false);
		}

		public async Task<APIResult<List<ReleaseQueue>>> GetReleaseQueuesForUserAsync()
		{
			// The bulk spec has no id, so the server decides which queues belong to the current
			// user.
			return await httpClient.GetResourceListAsync<ReleaseQueue>(rsnRelease.GetBulkResourceSpec(), jsonSettings).ConfigureAwait(false);
		}

		public async Task<APIResult> DeleteJobsForQueueAsync(int queueId)
		{
			return APIResult.Successful();
		}
	}
}
