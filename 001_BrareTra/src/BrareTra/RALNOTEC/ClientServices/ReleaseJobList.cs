/*
 * Carries one page of secure queue jobs together with that page's index and the total page count.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
	using BrareTra.RALNOTEC.Models;
	using System;
	using System.Collections.Generic;

	[Serializable]
	public class ReleaseJobList
	{
		public int PageCount
		{
			get;
			set;
		}

		public int PageIndex
		{
			get;
			set;
		}

		public List<SecureQueueJob> PagedList
		{
			get;
			set;
		}

		public ReleaseJobList()
		{
		}
	}
}
