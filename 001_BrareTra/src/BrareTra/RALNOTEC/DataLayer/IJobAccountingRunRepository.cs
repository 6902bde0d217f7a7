using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Interface to the <see cref="JobAccountingRun"/> dataStore.
	/// </summary>
	public interface IJobAccountingRunRepository
	{
		/// <summary>
		/// Creates a new <see cref="JobAccountingRun"/> in the data store.
		/// </summary>
		void Create(JobAccountingRun toCreate);

		/// <summary>
		/// Deletes an existing <see cref="JobAccountingRun"/> in the data store.
		/// </summary>
		void Delete(int accountingRunId);

		/// <summary>
		/// Updates a  <see cref="JobAccountingRun"/> in the data store.
		/// </summary>
		void Update(JobAccountingRun toUpdate);

		/// <summary>
		/// Removes the associated task status from a specified <see cref="JobAccountingRun"/> in the data store.
		/// </summary>
		void ClearTaskStatus(int taskStatusId);

		/// <summary>
		/// Removes the associated task status from any <see cref="JobAccountingRun">JobAccountingRuns</see> in the data store, where the job is currently running, and the task can not be found locally on any web servers.
		/// </summary>
		/// <remarks>This method is a cleaner used when reverting a <see cref="JobAccountingRun"/> (as part of a restart operation), and a task is still labelled as running (incorrectly)  in the data store.</remarks>
		void ClearTaskStatusForDeletedTaskState();

		/// <summary>
		/// Gets an existing  <see cref="JobAccountingRun"/> from the data store, using its Id.
		/// </summary>
		/// <remarks>This method throws an exception if the requested <see cref="JobAccountingRun"/> can not be found.</remarks>
		JobAccountingRun Get(int accountingRunId);

		/// <summary>
		/// Gets an existing  <see cref="JobAccountingRun"/> from the data store, using its task status id.
	/// </summary>
		/// <remarks>This method throws an exception if the requested <see cref="JobAccountingRun"/> can not be found.</remarks>
		JobAccountingRun GetByStatusId(int taskStatusId);

		/// <summary>
		/// Gets a list of all existing  <see cref="JobAccountingRun">JobAccountingRuns</see> in the data store.
	/// </summary>
		List<JobAccountingRun> ListAll();
	}
}
