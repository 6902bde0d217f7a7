/*
 * Holds one API server's figures: average client call, job processing and release times; client
 * call and client served rates; queue count; and unreleased secure job count. No units or ranges
 * are enforced here.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
	using System;

	public class ServerStatistics
	{
		public Int32 ApiServerId
		{
			get;
			set;
		}

		public Int64 AvgClientCallTime
		{
			get;
			set;
		}

		public Int64 AvgProcessJobTime
		{
			get;
			set;
		}

		public Int64 AvgReleaseJobTime
		{
			get;
			set;
		}

		public Int64 ClientCallsPerSecond
		{
			get;
			set;
		}

		public Int64 ClientsServedPerDay
		{
			get;
			set;
		}

		public Int32 NumQueues
		{
			get;
			set;
		}

		public Int32 NumUnreleasedSecureJobs
		{
			get;
			set;
		}

		public ServerStatistics()
		{
		}
	}
}
