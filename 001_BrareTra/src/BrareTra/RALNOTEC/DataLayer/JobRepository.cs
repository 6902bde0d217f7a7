using System;
using System.Linq;
using System.Collections.Generic;

using Ninject.Modules;
using System.Data.Entity;
using System.Linq.Expressions;
using System.Data.SqlClient;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Methods to operate on table Job
	/// </summary>
	internal class JobRepository : BaseRepository<Models.Job>, IJobRepository
	{
		public void Create(Models.Job toCreate)
		{
			// new entries should be closed off
			toCreate.IsClosed = true;
			base.Add(toCreate);
		}

		public void Delete(Models.Job toDelete)
		{
			base.Delete(toDelete);
		}

		/// <summary>
		/// Gets one Job entity
		/// </summary>
		/// <param name="jobId">ID of item to get</param>
		/// <param name="includeUserAndDevice">Whether to load the user, device and related data</param>
		/// <param name="deepLoad">Whether to also load the device toner cartridges</param>
		public Models.Job Get(int jobId, bool includeUserAndDevice = false, bool deepLoad = false)
		{
			// Both settings are turned off on the shared context and never restored, so later work
			// on the same context also runs without change detection or proxies.
			if (base.Context.Configuration.AutoDetectChangesEnabled != false || base.Context.Configuration.ProxyCreationEnabled != false)
			{
				base.Context.Configuration.AutoDetectChangesEnabled = false;
				base.Context.Configuration.ProxyCreationEnabled = false;
			}
			IQueryable<Models.Job> qry = base.GetDbSet();
			if (includeUserAndDevice)
			{
				qry = qry
					.Include(i => i.TonerEntries.Select(a => a.TonerCartridge.TonerCartridgeType))
					.Include(i => i.PageSets.Select(a => a.Papersize))
					.Include(i => i.JobParameters.Select(a => a.JobParameterType))
					.Include(i => i.JobCustomValues)
					.Include(i => i.User.RoleUsers.Select(b => b.Role))
					.Include(i => i.Device.ServerQueue.Server.Provider)
					.Include(i => i.Device.PapersizeDefault)
					.Include(i => i.Device.Campus)
					.Include(i => i.Device.Department)
					.Include(i => i.Device.DeviceType)
					.Include(i => i.Device.Provider);
			}
			if (deepLoad)
			{
				qry = qry.Include(i => i.Device.DeviceTonerCartridges);
			}
			// Returns null when no job matches the id within the current company.
			return qry.FirstOrDefault(j => j.JobId == jobId && j.CompanyId == this.GetCompanyId());
		}

		/// <summary>
		/// Updates the name of the associated process for a print job.
		/// </summary>
		public int UpdateProcessName(int deviceId, string computerName, DateTime datePrinted, string documentName, string processName)
		{
			return base.Context.Database.ExecuteSqlCommand(
				"EXECUTE [dbo].[AJobUpdateProcessName] @DeviceId,@ComputerName,@DatePrinted,@DocumentName,@ProcessName",
				new SqlParameter[]
				{
					new SqlParameter { ParameterName = "DeviceId", SqlDbType = System.Data.SqlDbType.Int, Value = deviceId },
					new SqlParameter { ParameterName = "ComputerName", SqlDbType = System.Data.SqlDbType.NVarChar, Value = computerName ?? (object) DBNull.Value },
					new SqlParameter { ParameterName = "DatePrinted", SqlDbType = System.Data.SqlDbType.DateTime, Value = datePrinted},
					new SqlParameter { ParameterName = "DocumentName", SqlDbType = System.Data.SqlDbType.NVarChar, Value = documentName ?? (object) DBNull.Value },
					new SqlParameter { ParameterName = "ProcessName", SqlDbType = System.Data.SqlDbType.NVarChar, Value = processName ?? (object) DBNull.Value }
				});
		}

		public Models.Job GetByUniqueFields(
			int userId,
			int deviceId,
			string documentName,
			DateTime datePrinted,
			int companyId = 1,
			bool includeUserAndDevice = false,
			bool deepLoad = false)
		{
			if (base.Context.Configuration.AutoDetectChangesEnabled != false || base.Context.Configuration.ProxyCreationEnabled != false)
			{
				base.Context.Configuration.AutoDetectChangesEnabled = false;
				base.Context.Configuration.ProxyCreationEnabled = false;
			}
			IQueryable<Models.Job> qry = base.GetDbSet();
			if (includeUserAndDevice)
			{
				qry = qry
					.Include(i => i.TonerEntries.Select(a => a.TonerCartridge.TonerCartridgeType))
					.Include(i => i.PageSets.Select(a => a.Papersize))
					.Include(i => i.JobParameters.Select(a => a.JobParameterType))
					.Include(i => i.JobCustomValues)
					.Include(i => i.User.RoleUsers.Select(b => b.Role))
					.Include(i => i.Device.ServerQueue.Server.Provider)
					.Include(i => i.Device.PapersizeDefault)
					.Include(i => i.Device.Campus)
					.Include(i => i.Device.Department)
					.Include(i => i.Device.DeviceType)
					.Include(i => i.Device.Provider);
			}
			if (deepLoad)
			{
				qry = qry.Include(i => i.Device.DeviceTonerCartridges);
			}
			// DatePrinted is compared exactly, so a value differing by any fraction of time finds
			// no job.
			return qry.FirstOrDefault(j =>
				j.CompanyId == companyId &&
				j.UserId == userId &&
				j.DeviceId == deviceId &&
				j.DocumentName == documentName &&
				j.DatePrinted == datePrinted);
		}

		/// <summary>
		/// Count the number of jobs for a specified user.
		/// </summary>
		public int CountJobsForUser(int userId)
		{
			// Not restricted to the current company, unlike Get.
			return base.GetDbSet().Count(w => w.UserId == userId);
		}

		/// <summary>
		/// Count the number of jobs for a specified printer.
		/// </summary>
		public int CountJobsForPrinter(int printerId)
		{
			return base.GetDbSet().Count(w => w.DeviceId == printerId);
		}

		public int CountJobsForMerge(DateTime printedSince)
		{
			// Uses the same filter as ListJobsForMerge minus the id cursor, so the two stay
			// consistent.
			return this.GetDbSet().Count(j =>
				j.DatePrinted >= printedSince
				&& j.ProcessName == null
				&& j.CompanyId == this.GetCompanyId());
		}

		/// <summary>
		/// Changes go to the tracked job and are not saved here; the caller must save the context.
		/// </summary>
		public void UpdateCustomFields(Models.Job toUpdate, IEnumerable<Models.CustomFieldValue> customFieldValues) {
			// load tracked instance of job
			var job = this.GetDbSet()
				.Include(i => i.JobCustomValues.Select(a => a.CustomField))
				.FirstOrDefault(f => f.JobId == toUpdate.JobId && f.CompanyId == this.GetCompanyId());

			// iterate through the custom field data and compare
			var cfArray = customFieldValues.ToArray();
			// Duplicate entries in customFieldValues update the same matched value, so the last
			// one wins.
			foreach (var cf in cfArray)
			{
				Models.JobCustomValue jcfMatch = null;
				// First we try to match custom fields by name, this works when
				// the cf ids are different for some reason (such as in merge where the field gets
				// migrated from counter importer to print job)
				if (cf.CustomField != null && !string.IsNullOrEmpty(cf.CustomField.CustomFieldName))
				{
					// A job with no JobCustomValues, or no job found, makes this lookup fail with
					// a null reference on job.
					jcfMatch = job.JobCustomValues.FirstOrDefault(cus => cus.CustomField.CustomFieldName == cf.CustomField.CustomFieldName);
				}
				// Then if that's not possible try to match by id
				else
				{
					jcfMatch = job.JobCustomValues.FirstOrDefault(cus => cus.CustomFieldId == cf.CustomFieldId);
				}
				// If we have no match, we need to create it
				if (jcfMatch == null)
				{
					// A new value is keyed by CustomFieldId even when the match was attempted by
					// name, so the incoming id must be valid for this job.
					job.JobCustomValues.Add(new Models.JobCustomValue() { JobId = toUpdate.JobId, CompanyId = job.CompanyId, CustomFieldId = cf.CustomFieldId, CustomFieldValue = cf.CustomValue, RowHash = "xx" });
				}
				// otherwise, update
				else
				{
					jcfMatch.CustomFieldValue = cf.CustomValue;
				}
			}
		}

		public void Update(Models.Job toUpdate)
		{
			if (toUpdate == null) throw new ArgumentNullException(nameof(toUpdate));

			// load tracked instance of job
			var job = this.GetDbSet()
				.Include(i => i.TonerEntries)
				.Include(i => i.JobParameters.Select(a => a.JobParameterType))
				.FirstOrDefault(f => f.JobId == toUpdate.JobId && f.CompanyId == this.GetCompanyId());

			// Missing jobs surface as an exception, not a null return, unlike Get.
			if (job == null) throw new NullReferenceException($"Job id [{toUpdate.JobId}] with company id [{toUpdate.CompanyId}] was not found");

			// set details on job
			job.AccountingRunId = toUpdate.AccountingRunId;
			job.AccountString = toUpdate.AccountString;
			job.IsResolved = toUpdate.IsResolved;
			job.UserId = toUpdate.UserId;
			job.DeviceId = toUpdate.DeviceId;
			job.DocumentName = toUpdate.DocumentName;
			job.DatePrinted = toUpdate.DatePrinted;

			// set job params
			var jobParamArray = toUpdate.JobParameters.ToArray();
			// Parameters are matched by type name, so incomingParam.JobParameterType must be
			// loaded or this throws.
			foreach (var incomingParam in jobParamArray)
			{
				var parameter = job.JobParameters.FirstOrDefault(f => f.JobParameterType.JobParameterTypeName == incomingParam.JobParameterType.JobParameterTypeName);
				if (parameter == null)
				{
					job.JobParameters.Add(incomingParam);
				}
				else
				{
					parameter.ParameterValue = incomingParam.ParameterValue;
				}
			}

			// set toner
			var tonerArray = toUpdate.TonerEntries.ToArray();
			foreach (var incomingToner in tonerArray)
			{
				// Toner entries are matched by cartridge colour; only InkLevel is copied onto an
				// existing entry.
				var matchingCartridge = job.TonerEntries.FirstOrDefault(a => a.CartridgeColor == incomingToner.CartridgeColor);
				if (matchingCartridge == null)
				{
					job.TonerEntries.Add(incomingToner);
				}
				else
				{
					matchingCartridge.InkLevel = incomingToner.InkLevel;
				}
			}
		}

		/// <summary>
		/// Loads every matching job into memory and changes them on the tracked context; nothing is
		/// saved here, and jobs are not filtered by company.
		/// </summary>
		public void UpdateDeviceForJobs(int currentDeviceId, int newDeviceId)
		{
			this.GetDbSet()
				.Where(w => w.DeviceId == currentDeviceId)
				.ToList()
				.ForEach(a => a.DeviceId = newDeviceId);
		}

		/// <summary>
		/// Keyset paging: pass the highest JobId of the previous batch as greaterThanId. Example:
		/// batchSize 500 after JobId 1200 returns up to 500 jobs with ids above 1200 in id order.
		/// </summary>
		public List<Models.Job> ListJobsForMerge(DateTime printedSince, int greaterThanId, int batchSize)
		{
			if (batchSize <= 0) throw new ArgumentOutOfRangeException(nameof(batchSize));

			return this.GetDbSet().Include(inc => inc.JobParameters.Select(b => b.JobParameterType))
				.Include(inc => inc.JobCustomValues.Select(b => b.CustomField))
				.Include(i => i.PageSets.Select(a => a.Papersize))
				.Include(i => i.Device.PapersizeDefault)
				.Include(i => i.Device.Campus)
				.Include(i => i.Device.Department)
				.Include(i => i.Device.DeviceType)
				.Include(i => i.Device.Provider)
				.Include(i => i.Device.OutputDevice)
				.Include(i => i.Device.ServerQueue.Server.Provider)
				.Include(inc => inc.TonerEntries.Select(b => b.TonerCartridge.TonerCartridgeType))
				.Include(inc => inc.User.RoleUsers.Select(b => b.Role))
				.Where(j =>
					j.JobId > greaterThanId
					&& j.DatePrinted >= printedSince
					&& j.ProcessName == null
					&& j.CompanyId == this.GetCompanyId())
				.OrderBy(j => j.JobId).Take(batchSize).ToList();
		}

		public void SetJobToAnonymous(int jobId)
		{
			// First throws when the job is not found in this company.
			var job = this.GetDbSet().First(j => j.JobId == jobId && j.CompanyId == this.GetCompanyId());
			// Reads job.Device by lazy loading; with proxy creation disabled by Get on this
			// context it may be null here.
			job.DeviceId = job.Device.AnonymousDevice == null ? (int?)null : job.Device.AnonymousDevice.DeviceId;
			job.UserId = 1; // hard-coded
		}

		public int SetFinishedAccounting(int accountingRunId) {
			#region sql
			// A job is marked accounted only when it is current, unaccounted, has a process name,
			// has no AccountingRunId yet, has a page set of type 1 and passes the validity
			// function.
			var sql =
			@"
				UPDATE
					[job]
				SET
					[AccountingRunId] = @AccountingRunId,
					[Accounted] = 1
				FROM
					[dbo].[Job] [job]
				INNER JOIN
				(
					SELECT
						j.JobId
					FROM
						[dbo].[Job] j
					-- make sure the user has a current membership
					INNER JOIN
						[dbo].[User] u ON j.UserId = u.UserId
					LEFT JOIN
						[dbo].[OrganisationUnitMember] m ON u.UserId = m.UserId
					LEFT JOIN
						[dbo].[OrganisationUnit] [ou] ON m.OrganisationUnitId = [ou].OrganisationUnitId
					WHERE
						(m.OrganisationUnitMemberId IS NULL
						OR
							(m.StartDate <= j.DatePrinted AND (m.EndDate IS NULL OR m.EndDate >= j.DatePrinted)))

					-- make sure the user is not excluded
						AND (m.IsExcluded = 0 OR m.IsExcluded IS NULL)
						AND (ou.IsExcluded = 0 OR ou.IsExcluded IS NULL)
						-- only process \""current\"" jobs (not deleted, merged or otherwise)
						AND j.CurrentCopy = 1
						-- only process uncosted jobs with no error
						AND j.Accounted = 0
						AND j.ProcessName IS NOT NULL
						AND j.CompanyId = @CompanyId
				) AS childJob
				ON childJob.JobId = [job].JobId
				-- new flow - INNER JOIN page sets rather than left joining for 0 cost.
				-- This way, if a page set's papersize is missing, avoids rogue 0'ing of job's cost
				INNER JOIN [dbo].[PageSet] j ON [job].JobId = j.JobId
				WHERE
					-- avoid problems with papersize of zero (aka 'unknown')
					j.PageSetTypeId = 1
				AND dbo.AOnJobPageValidityCheck([job].JobId, @UserId, @DeviceId, @AccountId) = 1
				AND [job].AccountingRunId IS NULL
			";
			#endregion sql

			// The SQL also references @UserId, @DeviceId and @AccountId; these are passed as NULL.
			return base.Context.Database.ExecuteSqlCommand(
				sql,
				new SqlParameter { ParameterName = "AccountingRunId", SqlDbType = System.Data.SqlDbType.Int, Value = accountingRunId, Direction = System.Data.ParameterDirection.Input },
				new SqlParameter("CompanyId", this.GetCompanyId()),
				new SqlParameter { ParameterName = "UserId", SqlDbType = System.Data.SqlDbType.Int, Value = DBNull.Value },
				new SqlParameter { ParameterName = "DeviceId", SqlDbType = System.Data.SqlDbType.Int, Value = DBNull.Value },
				new SqlParameter { ParameterName = "AccountId", SqlDbType = System.Data.SqlDbType.Int, Value = DBNull.Value }
			);
		}

		/// <summary>
		/// This sets ACCOUNTED flag on a job if it has an unprocessed process name, it is still accountingle and the assigned device has an unknown printer type. 
		/// Any devices assigned to unknown printer type are left unprocessed, unconfigurable. i.e. 1 month grace period to configure the device.
		/// 
		/// This code lives here because it needs to switch to master db, and manager may not.
		/// </summary>
		public int SetPendingAccounting() {
			#region sql
			var disableAccountingConfigurationSql =
				"UPDATE [dbo].[Job] SET [lastcheck] = -1 WHERE [jobid] = @JobId";
			var assignAccountingConfigSettingSql =
				@"[dbo].[ABillingJobMetaDataSet] @JobId, @UserId, @DeviceId, @ComputerName, @ApplicationName, @DocumentName, @DatePrinted, @DeviceClientTransferReference, @SizeInKilobytes, @JobLanguage, @IsColour, @TotalSheetsPrinted, @TotalPagesPrinted, @BatteryPercentage, @TemperatureInDegreesCelsius, @CopyCount, @DuplexMode, @OutputAs, @PaperHandling, @SourceAs, @StapleConfiguration, @SubmitAs, @SubUsername, @SubJobId, @AccountingRun, @ParentId, @CompanyId";
			#endregion sql

			// moving TryLock function to this class - accountingManager did it, but, again, not fast enough
			var jobIds = this.SimpleQuery<int>(
				"SELECT j.JobId FROM dbo.Job j " +
				"INNER JOIN dbo.ProcessNameMap map ON j.ProcessName = map.ProcessName AND map.ProcessNameTypeId = 1 " +
				"WHERE j.accounted = 0 AND j.ProcessName IS NOT NULL AND j.AccountingLocked = 0 AND j.CompanyId = @CompanyId", this.GetCompanyId());

			// Each job is claimed by an UPDATE that only succeeds while AccountingLocked is 0, so
			// a concurrent caller that already took the job gets 0 rows and skips it.
			foreach (var jobId in jobIds)
			{
				// 0 = lock not yet taken, 1 = lock taken, 2 = abandon steps finished. The value is
				// both logged on failure and written to ProcessLockStatus below.
				var progressMarker = 0; // if job blows up, progressMarker is set to value indicating as such
				try {
					// another concurrency hack. slows things down, but guarantees better synchronization where lock
					// check doesn't happen fast enough
					if (this.Context.ExecuteSqlCommand("UPDATE dbo.Job SET AccountingLocked = 1 WHERE JobId = @JobId AND AccountingLocked = 0", jobId) >= 1) {
						progressMarker = 1;

						// get job
						var job = new Models.Job
						{
							JobId = jobId,
							Device = (from jobDevice in this.Context.Devices
								join deviceType in this.Context.DeviceTypes on jobDevice.DeviceTypeId equals deviceType.DeviceTypeId
								where jobDevice.JobsUntilTimeout < 0 && deviceType.DeviceTypeName == Web.Constants.DEVICETYPENAME__UNKNOWN
								where jobDevice.Jobs.Any(j => j.JobId == jobId)
								select jobDevice).FirstOrDefault()
						};

						// null is ok. happens when things are working correctly.
						if (job.Device != null) {
							#region abandon config
							// job failed to process (and has exceeded timeout) and device is flagged as uncategorized, so there's no reason to wait
							// switch query is too slow for manager so, disable accounting in personal.billing on job
							this.Context.ExecuteSqlCommand(disableAccountingConfigurationSql, jobId);

							// Arguments are positional and must stay in the same order as the
							// parameter list in assignAccountingConfigSettingSql.
							this.Context.ExecuteSqlCommand(
								assignAccountingConfigSettingSql,
								jobId, // JobId
								null, // UserId
								null, // DeviceId
								null, // ComputerName
								null, // ApplicationName
								null, // DocumentName
								null, // DatePrinted
								null, // DeviceClientTransferReference
								null, // SizeInKilobytes
								null, // JobLanguage
								null, // IsColour
								null, // TotalSheetsPrinted
								null, // TotalPagesPrinted
								null, // BatteryPercentage
								null, // TemperatureInDegreesCelsius
								null, // CopyCount
								"N/A", // DuplexMode
								"N/A", // OutputAs
								"N/A", // PaperHandling
								0, // SourceAs
								"N/A", // StapleConfiguration
								"N/A", // SubmitAs
								null, // SubUsername
								null,  // SubJobId
								null, // AccountingRun
								null, // ParentId
								this.GetCompanyId()  // CompanyId
							);

							progressMarker = 2;
							#endregion abandon config
						}
					}
				} catch (SqlException sqlException) {
					// Only SqlException is caught here; any other exception type leaves the loop
					// and skips the unlock step for this job.
					switch (progressMarker) {
						case 0:
							Web.Log.Error("Exception setting AccountingLocked", sqlException);
							break;
						case 1:
							Web.Log.Error("JobRepository.SetPendingAccounting() unhandled SqlException", sqlException);
							break;
						case 2:
							Web.Log.Error("JobRepository.SetPendingAccounting() unhandled SqlException", sqlException);
							break;
						default:
							Web.Log.Error("JobRepository.SetPendingAccounting() base fallback unhandled SqlException", sqlException);
							break;
					}
				} // catch

				// Update JobId as we're done with it.
				try {
					// Runs for every job, including ones that threw or were never claimed; the
					// AccountingLocked = 1 filter means a job this call did not lock is left
					// untouched and yields 0 updated rows.
					var updatedRows = this.Context.ExecuteSqlCommand(@"
						UPDATE dbo.Job SET ProcessLockStatus = @ProgressMarker,
							lastcheck = CASE @ProgressMarker
								WHEN 0 THEN lastcheck
								WHEN 1 THEN lastcheck
								WHEN 2 THEN -1
								ELSE lastcheck
							END,
							AccountingLocked = 0
						WHERE JobId = @JobId and AccountingLocked = 1", jobId, progressMarker);

					if (updatedRows != 1) Exceptions.Log(new Exception($"Unprocessed job left locked! jobId: {jobId}, accounting run id: {this.ToString()}, updated rows: {updatedRows}"));
				} catch (SqlException exception) {
					Web.Log.Error($"Unprocessed job left locked! jobId: {jobId}, accounting run id: {this.ToString()}", exception);
				}
			} // foreach

			// Always returns 0, whatever number of jobs was processed.
			return 0;
		}

		// unlock jobs, based on accounting run id
		public int ResetAccountedFlag(int accountingRunId) {
			#region Sql
			// Clears only lastcheck and accounted for jobs in this run and company;
			// AccountingRunId stays set, so these jobs do not pass the AccountingRunId IS NULL
			// filter in SetFinishedAccounting until it is cleared elsewhere.
			var sql = 
				@"
				-- set the last check flag to 0 on all rows
				UPDATE
					[dbo].[Job]
				SET
					[lastcheck] = 0,
					[accounted] = 0
					-- original code did not set the last check flag or accounting run id
					--[AccountingRunId] = NULL,
					--[AccountingLocked] = 0
				WHERE
					AccountingRunId = @AccountingRunId
				AND 
					CompanyId = @CompanyId
				";
			#endregion Sql

			var rows = this.Context.Database.ExecuteSqlCommand(
				sql,
				new SqlParameter { ParameterName = "AccountingRunId", SqlDbType = System.Data.SqlDbType.Int, Value = accountingRunId, Direction = System.Data.ParameterDirection.Input },
				new SqlParameter("CompanyId", this.GetCompanyId())
			);

			return rows;
		}

		private void SetLastCheck(Models.Job job)
		{
			// A device with zero or fewer jobs until timeout gets lastcheck -1, otherwise 0.
			var timeout = job.Device.JobsUntilTimeout <= 0 ? -1 : 0;
			this.Context.Database.ExecuteSqlCommand("UPDATE [dbo].[Job] SET [lastcheck] = @TimeOut WHERE JobID = @JobID",
				new SqlParameter { ParameterName = "JobID", SqlDbType = System.Data.SqlDbType.Int, Value = job.JobId, Direction = System.Data.ParameterDirection.Input },
				new SqlParameter { ParameterName = "TimeOut", SqlDbType = System.Data.SqlDbType.Int, Value = timeout, Direction = System.Data.ParameterDirection.Input });
		}
	} // class
} // ns
