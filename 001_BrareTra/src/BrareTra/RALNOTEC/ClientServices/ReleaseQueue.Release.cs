namespace BrareTra.RALNOTEC.ClientServices
{
	using System.Collections.Generic;
	using System.Linq;
	using BrareTra.RALNOTEC.DataLayer;
	using BrareTra.RALNOTEC.Secure;

	/// <summary>
	/// A release queue as the client web API lists it for the print client (QueuesController): its
	/// name, server, group and health.
	/// </summary>
	public partial class ReleaseQueue
	{
		public string Name { get; set; }
		public string Description { get; set; }
		public string ServerUri { get; set; }
		public int QueueGroupId { get; set; }
		public int GroupingOrderWeight { get; set; }
		public string HealthScore { get; set; }
		public string HealthCondition { get; set; }
		public List<string> HealthIcons { get; set; }
		public Spooling.FenvoVoQueueHealth QueueHealth { get; set; }

		/// <summary>
		/// The card readers at a user's queues; Refresh counts them and, when told to, has the release
		/// service reload its readers (in case it got out of sync).
		/// </summary>
		public class NexudusClass
		{
			private readonly int _userId;

			public NexudusClass(int userId)
			{
				_userId = userId;
			}

			public int Readers { get; private set; }

			/// <summary>False when none of the user's queues has a reader.</summary>
			public bool Refresh(bool notifyService)
			{
				Readers = new QueueService().GetPublicActiveQueuesForUser(_userId).Count(q => !string.IsNullOrEmpty(q.ReleaseCardReaderIPAddress));
				if (Readers == 0)
					return false;
				if (notifyService)
					new WinEventNotifySecureService().RefreshReaders();
				return true;
			}
		}
	}

	/// <summary>A queue server as the client web API names it (printapi/queues/server/{name}).</summary>
	public class ReleaseQueueServer
	{
		public int ApiServerId { get; set; }
		public string Host { get; set; }
		public string Description { get; set; }
		public string ServicesUrl { get; set; }
		public bool IsQueueServer { get; set; }
	}
}
