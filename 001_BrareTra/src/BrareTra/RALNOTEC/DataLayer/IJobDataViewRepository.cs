using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Interface to the <see cref="JobDataView"/> data store.
	/// </summary>
	public interface IJobDataViewRepository
	{
		/// <summary>
		/// Creates a new <see cref="JobDataView"/> in the data store.
		/// </summary>
		void Create(JobDataView toCreate);

		/// <summary>
		/// Gets a list of all <see cref="JobDataView">JobDataViews</see> that belong to a specific user, based on its <see cref="JobDataView.OwnerId"/> in the data store.
		/// </summary>
		List<JobDataView> ListAllForUser(int userId);

		/// <summary>
		/// Gets a single <see cref="JobDataView"/> from the data store.
		/// </summary>
		/// <remarks>This method throws an exception if the requested object can not be found</remarks>
		JobDataView GetById(int id);

		/// <summary>
		/// Updates only the name and search criteria for an existing<see cref="JobDataView"/> in the data store.
		/// </summary>
		void Update(JobDataView toUpdate);

		/// <summary>
		/// Deletes an existing  <see cref="JobDataView"/> from the data store.
		/// </summary>
		void Delete(JobDataView toDelete);

		/// <summary>
		/// Determines if a <see cref="JobDataView"/> the name already exists for a target user in the data store.
		/// </summary>
		int CountNameOccurances(string name, int userId, int jobDataViewId);
	}
}
