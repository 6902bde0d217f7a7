// Stand-in for the release service's spool job monitor (007 SpoolMonitor/SpoolJobMonitor.cs, left
// out of the build): the real monitor pauses and tracks jobs in the Windows print spooler's queues
// (shadow files in the system spool folder, winspool), which do not exist here. The service
// starts and stops it like the real one; it watches nothing and says so in the log.
using System.Threading;
using NLog;

namespace BrareTra.RALNOTEC.SpoolMonitor
{
	public class SpoolJobMonitor
	{
		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
		private readonly string serverName;

		public SpoolJobMonitor(string serverName)
		{
			this.serverName = serverName;
		}

		public void Start(EventWaitHandle waitEvent)
		{
			logger.Info("No Windows print spooler on {0}: spool monitoring is off.", serverName);
		}

		public void Stop()
		{
		}
	}
}
