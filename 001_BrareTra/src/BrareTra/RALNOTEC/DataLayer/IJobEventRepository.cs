using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Interface to the <see cref="JobEvent"/> data store.
	/// </summary>
	public interface IJobEventRepository
	{
		/// <summary>
		/// Creates a new <see cref="JobEvent"/> in the data store.
		/// </summary>
		/// <remarks>This method is used to create web/desktop event records, as well as log print centre activity and changes to the audit records.</remarks>
		void Create(JobEvent toCreate);

		/// <summary>
		/// Amends any existing <see cref="JobEvent">JobEvents</see> in the data store that were submitted from a specific location.
		/// </summary>
		void UpdateAnonymousJobEventsToUser(int userId, string submittedFrom);

		/// <summary>
		/// Deletes any existing <see cref="JobEvent">JobEvents</see> prior to a given date from the data store.
		/// </summary>
		void DeleteOlderThan(System.DateTime olderThan);

		/// <summary>
		/// Returns a list of all existing <see cref="JobEvent">JobEvents</see> in the data store.
		/// </summary>
		/// <remarks>These filter options allow the admin user to get event activity per user, newer than a time threshold.</remarks>
		List<JobEvent> List(int userId = 0, System.DateTime? newerThan = null, PAJobEventType? eventType = null);

		/// <summary>
		/// Returns a list of all existing <see cref="JobEvent">JobEvents</see> in the data store, sorted/filtered according to the specified pagination options.
		/// </summary>
		/// <remarks>This flavour of the call allows you to get a page of events in the activity log, as opposed to the entire list (defaults to 50 recent).</remarks>
		List<JobEvent> ListPaged(int pageNumber, int pageSize, out int totalCount, int userId = 0, System.DateTime? newerThan = null, PAJobEventType? eventType = null);

		/// <summary>
		/// Returns a list of all existing <see cref="JobEvent">JobEvents</see> in the data store, that match a filtered business search criteria.
		/// </summary>
		List<JobEvent> ListForSearch(JobEventSearchCriteria searchCriteria, PagingInfo pageInfo, out int totalRecords);
	}
}
