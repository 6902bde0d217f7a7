/*
 * Two plain enums: job balance outcomes, with Okay as the default 0, and three queue health
 * levels.
 */
#region Using Statements
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.Common;
#endregion Using Statements

namespace BrareTra.RALNOTEC.ClientServices
{
	public enum JobBalanceResult
	{
		Okay,
		ExceedsUser,
		ExceedsCustomValue,
	}

	public enum FenvoVoQueueHealth
	{
		Green,
		Yellow,
		Red
	}
}
