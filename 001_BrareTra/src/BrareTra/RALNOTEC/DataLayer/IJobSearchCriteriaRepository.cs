using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Interface to the <see cref="JobSearchCriteria"/> data store.
	/// </summary>
	public interface IJobSearchCriteriaRepository
	{
		/// <summary>
		/// Creates a new <see cref="JobSearchCriteria"/> in the data store.
		/// </summary>
		void Create(JobSearchCriteria toCreate);

		/// <summary>
		/// Updates a single existing <see cref="JobSearchCriteria"/> in the data store.
		/// </summary>
		void Update(JobSearchCriteria toUpdate);

		/// <summary>
		/// Deletes a single existing <see cref="JobSearchCriteria"/> from the data store.
		/// </summary>
		void Delete(int jobSearchCriteriaId);

		/// <summary>
		/// Gets a single existing <see cref="JobSearchCriteria"/> from the data store.
		/// </summary>
		JobSearchCriteria Get(int id);

		/// <summary>
		/// Gets a list of all existing  <see cref="JobSearchCriteria">Job Search Critiria</see> in the data store that belong to a specified user.
		/// </summary>
		List<JobSearchCriteria> ListAllForUser(int ownerId);

		/// <summary>
		/// Determines if the name already exists for a given user in the data store.
		/// </summary>
		/// <remarks>This is used to enforce a uniqueness contraint on a per user basis. Given that a search criteria/user pair (i.e. a report definition), might be restricted (for , say, a HOD user to compare to their direct reports), this uniqueness constraint is required.</remarks>
		int CountNameOccurancesForUser(int ownerId, string nameToCheck, int currentSearchcriteriaId);

	}

}
