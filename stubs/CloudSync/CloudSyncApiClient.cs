// Stand-in for the CloudSync cloud API client (an outside cloud service that can't be had): it only
// keeps the server's credentials and the queue service it was made with; it calls no cloud.
using System.Net;
using BrareTra.RALNOTEC.DataLayer;

namespace BrareTra.RALNOTEC.ReleaseService
{
	class CloudSyncApiClient
	{
		private readonly NetworkCredential _credentials;
		private readonly IQueueService _queueService;

		public CloudSyncApiClient(NetworkCredential credentials, IQueueService queueService)
		{
			_credentials = credentials;
			_queueService = queueService;
		}
	}
}
