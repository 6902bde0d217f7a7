// Stand-in for the CloudSync print job actions (an outside cloud service that can't be had): the
// real one fetches a finished sync task's job from the cloud and makes a secure job of it. No cloud
// job can be fetched here, so it makes none, says so in the log and reports no further tasks.
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Secure;

namespace BrareTra.RALNOTEC.ReleaseService
{
	static class PrintJobActionManager
	{
		private static NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

		public static bool SecureJobProcess(CloudSyncTask task, ISettingsRetrieveService settingsService, IQueueService queueService, SecureSettings settings, bool notify, ISecureService secureService, CloudSyncTask.JobProcessType processType)
		{
			Logger.Debug($"No CloudSync job to fetch for task {task.TaskId}: no secure job made.");
			return false;
		}
	}
}
