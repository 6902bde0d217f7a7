/*
 * Holds a queued print job as a flat record and converts it to and from a JobSubmission. The
 * constructor copies values out of a submission's MetaData, User and Device. Validate checks the
 * ids and both cost modifiers. ToSubmission rebuilds a submission from the stored values, and
 * custom fields keep only their ids in both directions.
 */
using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Models
{
	public class PendingJob : IModelValidate
	{
		public int PendingJobId { get; set; }
		public int UserId { get; set; }
		public int DeviceId { get; set; }
		public string DeviceDisplayName { get; set; }
		public PATransactionFrom TransactionFrom { get; set; }
		public PAJobType JobType { get; set; }
		public bool ColorMode { get; set; }
		public string ComputerName { get; set; }
		public string ProcessName { get; set; }
		public string DocumentName { get; set; }
		public List<PendingJobCustomField> PendingCustomFields { get; internal set; }
		public CostModifier UserModifier { get; set; }
		public CostModifier ProcessModifier { get; set; }
		/// <summary>
		/// Neither constructor assigns this, so it stays null unless code in the assembly sets it;
		/// ToSubmission passes it through as JobCostDrivers.
		/// </summary>
		public JobCostDrivers CostDrivers { get; internal set; }
		public string OperatingSystem { get; set; }
		public string PrintDriverName { get; set; }
		public string PrintDriverVersion { get; set; }
		public bool ToFile { get; set; }
		public bool PopEarly { get; set; }
		public DateTime DatePrinted { get; set; }

		/// <summary>
		/// Visible only inside the assembly. It takes MetaData.PageSets by reference, so the
		/// submission and this job share one list.
		/// </summary>
		internal List<PendingJobPageSet> InternalPageSets { get; set; }

		public PendingJob()
		{
		}

		/// <summary>
		/// Constructor which creates a PendingJob from a JobSubmission object.
		/// </summary>
		/// <param name="fromJob">JobSubmission containing data used to create the PendingJob.</param>
		/// <param name="pendingFields">Custom fields for the job.</param>
		public PendingJob(JobSubmission fromJob, List<CustomField> pendingFields = null)
		{
			// A null fromJob, MetaData, User or Device throws on these dereferences.
			PendingJobId			= fromJob.MetaData.PendingJobId;
			UserId					= fromJob.User.UserId;
			DeviceId				= fromJob.Device.DeviceID;
			DeviceDisplayName		= fromJob.Device.DisplayName;
			TransactionFrom			= fromJob.TransactionFrom;
			JobType					= fromJob.JobType;
			ColorMode				= fromJob.MetaData.ColorMode;
			ComputerName			= fromJob.MetaData.ComputerName;
			ProcessName				= fromJob.MetaData.ProcessName;
			DocumentName			= fromJob.MetaData.DocumentName;
			InternalPageSets		= fromJob.MetaData.PageSets;
			UserModifier			= fromJob.MetaData.UserModifier;
			ProcessModifier			= fromJob.MetaData.ProcessModifier;
			OperatingSystem			= fromJob.MetaData.OperatingSystem;
			PrintDriverName			= fromJob.MetaData.PrintDriverName;
			PrintDriverVersion		= fromJob.MetaData.PrintDriverVersion;
			ToFile					= fromJob.MetaData.ToFile;
			PopEarly				= fromJob.PopEarly;
			DatePrinted				= fromJob.PrintDateTime;

			// A null list makes the lifted comparison false, and so does an empty one, so both
			// fall through to the submission's own custom fields. For example, an empty list with
			// two MetaData.CustomFields entries yields two pending fields. If both are missing,
			// PendingCustomFields stays null.
			if (pendingFields?.Count > 0)
			{
				// Only the id is kept, and each entry is tagged with the submission's
				// PendingJobId.
				PendingCustomFields = pendingFields.ConvertAll(p => new PendingJobCustomField
				{
					PendingJobId		= fromJob.MetaData.PendingJobId,
					CustomFieldId		= p.CustomFieldId
				});
			}
			else if (fromJob.MetaData.CustomFields != null)
			{
				PendingCustomFields = fromJob.MetaData.CustomFields.ConvertAll(v => new PendingJobCustomField
				{
					PendingJobId		= fromJob.MetaData.PendingJobId,
					CustomFieldId		= v.CustomFieldId
				});
			}
		}

		/// <summary>
		/// Validates the PendingJob.
		/// </summary>
		/// <returns>ValidateResult object containing the validation result and an optional message string.</returns>
		public ValidateResult Validate()
		{
			// Checks run in order and the first failure is returned, so DeviceId -1 with UserId -1
			// reports DeviceNotFound only. An id of zero passes.
			if (DeviceId < 0)
				return new ValidateResult(ValidationErrorType.DeviceNotFound);
			if (UserId < 0)
				return new ValidateResult(ValidationErrorType.UserNotFound);
			// A missing modifier fails the same way as one whose own Validate returns false.
			if (UserModifier == null || !UserModifier.Validate())
				return new ValidateResult(ValidationErrorType.InvalidUserModifier);
			if (ProcessModifier == null || !ProcessModifier.Validate())
				return new ValidateResult(ValidationErrorType.InvalidProcessModifier);

			return new ValidateResult(ValidationErrorType.NoError);
		}

		/// <summary>
		/// Device and User are rebuilt with ids only, so DeviceDisplayName is not carried back, and
		/// AbortPrinting is always false.
		/// </summary>
		public static JobSubmission ToSubmission(PendingJob fromJob)
		{
			// MetaData = { ... } has no new, so it fills the MetaData instance that the
			// JobSubmission constructor created instead of assigning a fresh one.
			var js = new JobSubmission
			{
				MetaData =
				{
					PendingJobId		= fromJob.PendingJobId,
					ColorMode			= fromJob.ColorMode,
					ComputerName		= fromJob.ComputerName,
					ProcessName			= fromJob.ProcessName,
					DocumentName		= fromJob.DocumentName,
					PageSets			= fromJob.InternalPageSets,
					UserModifier		= fromJob.UserModifier,
					ProcessModifier		= fromJob.ProcessModifier,
					OperatingSystem		= fromJob.OperatingSystem,
					PrintDriverName		= fromJob.PrintDriverName,
					PrintDriverVersion	= fromJob.PrintDriverVersion,
					ToFile				= fromJob.ToFile,
					CustomFields		= fromJob.PendingCustomFields == null ? null : fromJob.PendingCustomFields.ConvertAll(p => new CustomFieldValue
					{
						CustomFieldId			= p.CustomFieldId
					}),
					JobCostDrivers		= fromJob.CostDrivers
				},
				AbortPrinting	= false,
				PopEarly		= fromJob.PopEarly,
				Device			= new JobSubmissionDevice{ DeviceID = fromJob.DeviceId },
				TransactionFrom	= fromJob.TransactionFrom,
				JobType			= fromJob.JobType,
				User			= new JobSubmissionUser{ UserId = fromJob.UserId },
				PrintDateTime	= fromJob.DatePrinted
			};

			return js;
		}
	}
}
