using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Interface to all business logic relating to <see cref="Job"/>, <see cref="JobActivity"/>, <see cref="JobEvent"/> and <see cref="PendingJob"/> entities in the system.
    /// </summary>
    public interface IJobService
    {
        #region Create methods

        /// <summary>
        /// Registers a new <see cref="Job"/> in the data store based on a single modlled set of user choices in the Pull Print Cetnre.
        /// </summary>
        /// <remarks>This method handles situations where the audit data allows same day sharing of printer objects (for example, splitting one Xerox or Kyocera into 2 objects).</remarks>
        ValidateResult BulkCreateJob(Job toCreate);

        /// <summary>
        /// Registers a new <see cref="Job"/> into the data store, performing job cost calculations according to the specified <see cref="PAJobBalanceOption"/>
        /// </summary>
        /// <remarks>This method handles situations where the audit data allows same day sharing of printer objects (for example, splitting one Xerox or Kyocera into 2 objects).</remarks>
        ValidateResult CreateJob(Job toCreate, PAJobBalanceOption balanceOption = PAJobBalanceOption.CheckAndUpdate, int previousPendingId = 0);

        /// <summary>
        /// Registers a new <see cref="PendingJob"/> in the data store based on a single modlled set of user choices in the Pull Print Centre.
        /// </summary>
        /// <remarks>This method handles situations where the audit data allows same day sharing of printer objects (for example, splitting one Xerox or Kyocera into 2 objects).</remarks>
        ValidateResult BulkCreatePendingJob(PendingJob toCreate);

        /// <summary>
        /// Registers a new <see cref="PendingJob"/> into the data store.
        /// </summary>
        ValidateResult CreatePendingJob(PendingJob toCreate);


        /// <summary>
        /// Creates a new <see cref="JobEvent"/> for a given <see cref="PAJobEventType"/> in the data store.
        /// </summary>
        /// <remarks>This method is called from the client interface and the Business Intelligence data export service. </remarks>
        void CreateEvent(JobEvent toCreate);

        /// <summary>
        /// Creates a new <see cref="JobEvent"/> for a given <see cref="PAJobEventType"/> in the data store, with a specific JobId reference.
        /// </summary>
        /// <remarks>This method is called from the client interface and the Business Intelligence data export service.</remarks>
        void CreateEvent(PAJobEventType eventType,
                         int userId,
                         JobSubmission jobDetails,
                         int referenceId = 0,
                         JobCalculations previouslyCalced = null,
                         PAJobCancellationReason cancelReason = PAJobCancellationReason.None,
						 string customCancelMessage = null);

        /// <summary>
        /// Creates a new <see cref="JobEvent"/> for a given <see cref="PAJobEventType"/> in the data store, with a specific JobId reference.
        /// </summary>
        /// <remarks>This method is called from the client interface and the Business Intelligence data export service.</remarks>
        void CreateEvent(PAJobEventType eventType, int userId, string userName, JobSubmission jobDetails, int referenceId = 0, JobCalculations previouslyCalced = null, PAJobCancellationReason cancelReason = PAJobCancellationReason.None, string customCancelEvent = null);

        /// <summary>
        /// Registers a new <see cref="JobActivity"/> in the data store, from a client print centre submission.
        /// </summary>
        ValidateResult CreateActivity(JobActivity toCreate);



        #endregion

        #region Select methods

        /// <summary>
        /// Gets a filtered list of <see cref="JobEvent">JobEvents</see> from the data store.
        /// </summary>
        List<JobEvent> GetEvents(int forUserId = 0, DateTime? newerThan = null, PAJobEventType? eventType = null);

        /// <summary>
        /// Gets a filtered, paginated list of <see cref="JobEvent">JobEvents</see> from the data store.
        /// </summary>
        /// <remarks>This overload passes provides pagination and total page count support.</remarks>
        List<JobEvent> GetEvents(int pageNumber, int pageSize, out int totalCount, int forUserId = 0, DateTime? newerThan = null, PAJobEventType? eventType = null);

        /// <summary>
        /// Gets a filtered, paginated list of <see cref="JobEvent">JobEvents</see> from the data store, matching a given search criteria.
        /// </summary>
        /// <remarks>This overload provides back the activity logged by the system for a given period, which means user data may not be present any longer in the Active Directory or UMS.</remarks>
        List<JobEvent> SearchJobEvents(JobEventSearchCriteria searchCriteria, PagingInfo pageInfo, out int totalCount);

        /// <summary>
        /// Gets a single <see cref="JobActivity"/> from the data store, as a result of a pull print job deletion from the print centre, to find its matching audit pending job.
        /// </summary>
        JobActivity GetDeleteMatchingActivity(JobActivity toMatch);

        /// <summary>
        /// Gets a single existing <see cref="Job"/> from the database, subject to security rules.
        /// </summary>
        Job GetJob(int jobId);

        /// <summary>
        /// Gets a list of existing <see cref="PendingJob">PendingJobs</see> from the database, that are specific to a given <see cref="User"/>.
        /// </summary>
        List<PendingJob> GetPendingJobsForUser(int userId);

        /// <summary>
        /// Gets a single existing <see cref="PendingJob"/> from the database, subject to security rules.
        /// </summary>
        PendingJob GetPendingJob(int pendingJobId);

        /// <summary>
        /// Gets a filtered, paginated list of <see cref="PendingJobListItem">PendingJobListItems</see> from the data store.
        /// </summary>
        List<PendingJobListItem> SearchPendingJobs(PendingJobSearchCriteria searchCriteria, PagingInfo pageInfo, out int totalJobs);

        /// <summary>
        /// Gets a list of all <see cref="PendingJob">PendingJobs</see> from the data store.
        /// </summary>
        List<PendingJob> GetPendingJobs();

        /// <summary>
        /// Gets a single existing <see cref="Job">Job</see> count for a specified <see cref="Printer.PrinterId"/> from the data store.
        /// </summary>
        int GetJobCountForPrinter(int id);
        #endregion

        #region Delete methods

        /// <summary>
        /// Deletes an existing <see cref="Job"/> from the data store. 
        /// </summary>
        void DeleteJob(int jobId);


        /// <summary>
        /// Deletes a single <see cref="PendingJob"/> from the data store.
        /// </summary>
        void DeletePendingJob(int pendingJobId);

        /// <summary>
        /// Deletes a set of <see cref="PendingJob">PendingJob</see> from the data store.
        /// </summary>
        void DeletePendingJobs(int[]pendingJobIds);

        /// <summary>
        /// Deletes all existing  <see cref="PendingJob">PendingJob</see> from the data store.
        /// </summary>
        void DeleteAllPendingJobs();



        /// <summary>
        /// Deletes all existing  <see cref="JobEvent">JobEvent</see> from the data store prior to a given date.
        /// </summary>
        void DeleteEvents(DateTime olderThan);


        /// <summary>
        /// Deletes all <see cref="JobActivity">Job Activities</see> from the data store.
        /// </summary>
        void DeleteAllActivities();

        #endregion


        #region Misc. methods

        /// <summary>
        /// Ensures that all computed job balances (transaction cost, balance before, balance after) for a given job are correct. 
        /// </summary>
        /// <remarks>
        /// If the job is correct, the method exits with no action. This method throws an exception if it can not verify the cost of the job in the target cost plan.
        ///</remarks>
        ValidateResult VerifyJobBalances(Job toVerify);

        /// <summary>
        /// Returns a value indicating if a job event should be ignored, as a result of being logged impppropriately in the system.
        /// </summary>
        /// <remarks>It is possible to get jobs recorded in the audit data with a date earlier than the actual system fimplementation. This method allows us to pervent/discard these records from being logged.</remarks>
        bool IgnoreDisconnectedJob(DateTime printedOn, string logicalKey, ClientSettings settings = null);
        #endregion

        #region Commit methods

        /// <summary>
        /// Commits a list of <see cref="PendingJob">PendingJob</see> in the data store from the print centre, resuling in new <see cref="Job">Jobs</see> being created.
        /// </summary>
        /// <remarks>This method uses TRANSACTIONS, as some logic on job cost is required to inpsect existing users/printers in the data store for cost calculations, as well as insert jobs into the the system. If an error occurs, the entire TRANSACTION is rolled back.</remarks>
        ValidateResult BulkCreateJobFromPending(List<int> pendingJobIds, List<CustomFieldValue> customFieldValues);

        /// <summary>
        /// Commits a single <see cref="PendingJob">PendingJob</see> in the data store from the print centre, resuling in a new  <see cref="Job"/> being created.
        /// </summary>
        /// <remarks>This method uses TRANSACTIONS, as some logic on job cost is required to inpsect existing users/printers in the data store for cost calculations, as well as insert jobs into the the system. If an error occurs, the entire TRANSACTION is rolled back.</remarks>
        ValidateResult CreateJobFromPending(PendingJob pendingJob, List<CustomFieldValue> customFieldValues, out int createdJobId);

        /// <summary>
        /// Commits all existing <see cref="PendingJob">PendingJobs</see> in the data store from the print centre, resuling in new <see cref="Job">Jobs</see> being created.
        /// </summary>
        /// <remarks>This method uses TRANSACTIONS, as some logic on job cost is required to inpsect existing users/printers in the data store for cost calculations, as well as insert jobs into the the system. If an error occurs, the entire TRANSACTION is rolled back.</remarks>
        ValidateResult CommitAllPendingJobs(List<CustomFieldValue> customFieldValues);

        /// <summary>
        /// Checks a set of pending jobs (in the form of a list of Ids) to ensure they all belong to a specific user.
        /// </summary>
        bool CheckPendingJobsBelongToUser(List<int> pendingJobIds, int userId);
        #endregion

        #region Update methods

        /// <summary>
        /// Updates the "last job" timestamp on a <see cref="Printer"/>, from a given <see cref="Job"/> passed from a client.
        /// </summary>
        void UpdatePrinterLastJob(Job job);

        /// <summary>
        /// Updates an existing <see cref="Job"/>
        /// </summary>
        ValidateResult UpdateJob(Job toUpdate);

        /// <summary>
        /// Saves an existing <see cref="Job"/> (as UpdateJob)
        /// </summary>
        ValidateResult Save(Job toSave);

        /// <summary>
        /// Updates a job with a specific set of <see cref="CustomFieldValue">CustomFieldValues</see>  until the data in the system matches, and recalculate job balances.
        /// </summary>
        ValidateResult UpdateJobCustomFields(Job toUpdate, List<CustomFieldValue> customFieldValues);

        /// <summary>
        /// Updates an existing <see cref="Job"/> as part of a client job submission/delete event, and wotj consideration for the <see cref="Job.ProcessName"/> and <see cref="JobEvent.ReferenceId"/> fields from a print job submission/cancellation.
        /// </summary>
        ValidateResult UpdateJobProcess(int deviceId, string computerName, DateTime datePrinted, string documentName,
                                        string processName);

        /// <summary>
        /// Updates the <see cref="Job.BwCostOverride" /> and <see cref="Job.ColorCostOverride"/>properties on a collection of <see cref="Job">Jobs</see>, identified by Ids.
        /// </summary>
        /// <remarks>This method allows one or both override properties to be set ot NULL or a given value. It updates the <see cref="Job">Jobs</see> in the data store, and recalculates the <see cref="Job">Job</see> balance metadata (balance after/balance before/transaction cost) accordingly.
        /// <para/>If a cost field is provied  null, the underlying, unmodified cost value for the <see cref="User"/> or <see cref="Printer"/> is used.</remarks>
        ValidateResult UpdatePriceOverrides(IEnumerable<int> jobIds, decimal? bwCost, decimal? colorCost, string updatedBy);

        /// <summary>
        /// Removes any existing sets price overrides from a collection of <see cref="Job">Jobs</see>; i.e. the raw rates from the <see cref="User"/> and <see cref="Printer"/> are used in a recalculation.
        /// </summary>
        /// <remarks>It updates the <see cref="Job">Jobs</see> in the data store, and recalculates the <see cref="Job">Job</see> balance metadata (balance after/balance before/transaction cost) accordingly.</remarks>
        ValidateResult RemovePriceOverrides(IEnumerable<int> jobIds, string updatedBy);

        /// <summary>
        /// The job's pages are priced again at the company's black-and-white and colour costs (an
        /// override stays in force); given a custom field's position and a value of that field, the
        /// job's value of the field becomes that value first.
        /// </summary>
        void UpdateJobCosts(int jobId, Company company, int? cfPos, int? cfNewValueId);

        #endregion



    }
}
