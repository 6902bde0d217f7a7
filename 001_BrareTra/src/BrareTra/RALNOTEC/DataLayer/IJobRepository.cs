using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	///  Interface to the <see cref="Job"/>data store.
	/// </summary>
	public interface IJobRepository
	{
		/// <summary>
		/// Creates a new <see cref="Job"/> in the data store.
		/// </summary>
		void Create(Job toCreate);

		/// <summary>
		/// Deletes a single existing <see cref="Job"/> and any dependents from the data store.
		/// </summary>
		void Delete(Job toDelete);

		/// <summary>
		/// Updates a single existing <see cref="Job"/> in the data store. 
		/// </summary>
		/// <remarks>This method does not update custom field values, or job costs, which should be taken care of by calling the appropriate service layer methods after the INSERT. Failure to do so leaves the audit data in an inconsistent state.</remarks>
		void Update(Job toUpdate);

		/// <summary>
		/// Moves all existing <see cref="Job">Jobs</see> from one device to another in the data store.
		/// </summary>
		void UpdateDeviceForJobs(int currentDeviceId, int newDeviceId);

		/// <summary>
		/// Updates the <see cref="CustomFieldValue">CustomFieldValues</see> assigned to a single existing <see cref="Job"/> in the data store.
		/// </summary>
		void UpdateCustomFields(Job toUpdate, IEnumerable<CustomFieldValue> customFieldValues);

		/// <summary>
		/// Marks a single existing <see cref="Job"/> as anonymous in the data store.
		/// </summary>
		void SetJobToAnonymous(int jobId);

		/// <summary>
		/// Marks existing <see cref="Job">Jobs</see> in the data store as pending accounting.
		/// </summary>
		int SetPendingAccounting();

		/// <summary>
		/// Marks the <see cref="Job">Jobs</see> of a given accounting run as finished in the data store.
		/// </summary>
		int SetFinishedAccounting(int accountingRunId);

		/// <summary>
		/// Resets the accounted flag on the <see cref="Job">Jobs</see> of a given accounting run in the data store.
		/// </summary>
		int ResetAccountedFlag(int accountingRunId);

		/// <summary>
		/// Gets a single existing <see cref="Job"/> from the database.		
		/// </summary>
		Job Get(int jobId, bool includeUserAndDevice = false, bool deepLoad = false);

		/// <summary>
		/// Updates the process name on the existing <see cref="Job">Jobs</see> matching a device, computer, date printed and document name in the data store.
		/// </summary>
		int UpdateProcessName(int deviceId, string computerName, System.DateTime datePrinted, string documentName, string processName);

		/// <summary>
		/// Gets a single existing <see cref="Job"/> from the database, given its "unique" characteristics; userId, deviceId, document name and date printed.		
		/// </summary>
		Job GetByUniqueFields(int userId,
		                      int deviceId,
		                      string documentName,
		                      System.DateTime datePrinted,
		                      int companyId = 1,
		                      bool includeUserAndDevice = false,
		                      bool deepLoad = false);

		/// <summary>
		/// Counts the number of existing <see cref="Job">Jobs</see> that are associated with a given user in the data store.
		/// </summary>
		int CountJobsForUser(int userId);

		/// <summary>
		/// Counts the number of existing <see cref="Job">Jobs</see> from the data store that were printed since a specified date.
		/// </summary>
		/// <remarks>This method allows us to determine if jobs are available to be merged into to a tenant (for Admin Console)</remarks>
		int CountJobsForMerge(System.DateTime printedSince);

		/// <summary>
		/// Counts the number of existing <see cref="Job">Jobs</see> that are associated with a given printer
		/// </summary>
		int CountJobsForPrinter(int printerId);

		/// <summary>
		/// Gets a batch of existing <see cref="Job">Jobs</see> printed since a specified date, with an Id greater than the one given, from the data store.
		/// </summary>
		List<Job> ListJobsForMerge(System.DateTime printedSince, int greaterThanId, int batchSize);
	}
}
