using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Interfact to all business logic relating to <see cref="JobAccountingRun"/> items within the system,
	/// </summary>
	public interface IJobAccountingRunService
	{
		/// <summary>
		/// Prepares a background accounting run to compare jobs to configured <see cref="CustomFieldValue">CustomFieldValues</see>, subject to the specified run options.
		/// </summary>
		/// <remarks>Given the potential for long running tasks, the method first participates in a query queue via a web request, and then asynchronously awaits a sucessful result to proceed with the actual task, regardless of any REST call.</remarks>
		ValidateResult CreateAccountingRun(JobAccountingRun toCreate);

		/// <summary>
		/// Updates an existing <see cref="JobAccountingRun"/>.
		/// </summary>
		ValidateResult UpdateAccountingRun(JobAccountingRun toUpdate);

		/// <summary>
		/// Reverts audit jobs that were updated as part of a specific accounting run. 
		/// </summary>
		/// <remarks>This operation will revert custom field and cost settings, and rewrite the logical keys, to a state before the accounting run.  This method, and any subsequent work, runs in the background using AJAX and a timeout, as it can potentially be time intensive.Given the potential for long running tasks, the method first participates in a query queue via a web request, and then asynchronously awaits a sucessful result to proceed with the actual task, regardless of any REST call.</remarks>
		ValidateResult RevertAccountingRun(int accountingRunId);

		/// <summary>
		/// Changes the status of an accounting run. Will not commit the data store.
		/// </summary>
		int MarkRunAsFinished(int accountingRunId);

		/// <summary>
		/// Tags all jobs in the data store as having no accounting run.
		/// </summary>
		/// <remarks>Used as a cleanup routine - assumes all accounting has concluded, no background services are running.</remarks>
		int MarkJobsAsPending();

		/// <summary>
		/// Gets a list of all existing <see cref="JobAccountingRun">Job Accounting Runs</see> in the audit data store.
		/// </summary>
		List<JobAccountingRun> GetAccountingRuns();

		/// <summary>
		/// Gets a specific <see cref="JobAccountingRun"/> in the audit data store.
		/// </summary>
		JobAccountingRun GetAccountingRun(int taskStatusId);

		/// <summary>
		/// The newest <see cref="JobAccountingRun"/>, or null when none ran.
		/// </summary>
		JobAccountingRun GetLatestRun();

		/// <summary>
		/// Runs an accounting run now, with a task status of its own; false when the latest run is still running.
		/// </summary>
		bool StartTask();

		/// <summary>
		/// Asks the latest run's task to stop.
		/// </summary>
		void StopTask();
	}
}
