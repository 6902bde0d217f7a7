// Stand-in for the release service's secure job clean-up through the "CloudSync" kiosk service
// (007 ReleaseService/SecureJobCleanupTask.cs, left out of the build): the real task signs in to a
// CloudSync tenant and walks its sync task queue (CloudSyncService, CloudSyncApiClient,
// PrintJobActionManager), none of which exists in any part or can be had here. The service starts
// and stops it like the real one; it finds no activated kiosk and ends its pass, as the real task
// does for a server that is not activated.
using NLog;

namespace BrareTra.RALNOTEC.ReleaseService
{
	class SecureJobCleanupTask
	{
		private static NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
		private string _hostServerName;

		public SecureJobCleanupTask(string hostServerName)
		{
			_hostServerName = hostServerName;
		}

		public void Start()
		{
			Logger.Trace("No CloudSync kiosk activated for {0}: no secure job clean up.", _hostServerName);
		}

		public void Stop()
		{
		}
	}
}
