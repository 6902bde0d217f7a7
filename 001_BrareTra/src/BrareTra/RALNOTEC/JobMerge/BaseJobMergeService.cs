using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using BrareTra.Common;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.JobMerge
{
	/// <summary>
	/// Base for the job-merge services; builds the merge code list for custom fields and applies
	/// per-import overrides to it.
	/// </summary>
	public abstract class BaseJobMergeService : BaseService
	{

		/// <summary>
		/// Static instance used by UpdateFieldMergeCodeOverrides to fetch the defaults, so it has
		/// to be set before any override is applied.
		/// </summary>
		internal static BaseJobMergeService Instance = null;

		// The header and section lines of a merge file: comment lines, the first of which the
		// importer reads up to the import version.
		internal const string _overallCommentDeclaration = "--";
		internal const string _importVersionDeclaration = "-- import version: ";
		internal const string _importCompanyIdDeclaration = "-- import company id: ";
		internal const string _importMergeCodeDeclaration = "-- merge code: ";
		internal const string _importSkipStaticDataDeclaration = "-- import static data: ";
		internal const string _tableDeclaration = "-- table: ";

		public BaseJobMergeService()
			: this(new UnitOfWorkFactory(), new RepositoryFactory())
		{

		}

		protected static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

		/// <summary>
		/// A unit of work on the data layer's context (BrareTraEntities, its DataContext).
		/// </summary>
		internal BrareTraUnitOfWork NewUnitOfWork()
		{
			return (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork();
		}

		/// <summary>
		/// A unit of work of the service's factory, and the repositories the merges read and store
		/// with on it (the merge exporters are stored tasks: the task repository).
		/// </summary>
		protected IUnitOfWork CreateUnitOfWork() { return _unitOfWorkFactory.CreateUnitOfWork(); }
		protected IUserRepository CreateUserRepo(IUnitOfWork uow) { return _repositoryFactory.Create<IUserRepository>(uow); }
		protected ICopierRepository CreateCopierRepo(IUnitOfWork uow) { return _repositoryFactory.Create<ICopierRepository>(uow); }
		protected ICustomFieldRepository CreateCustomFieldRepo(IUnitOfWork uow) { return _repositoryFactory.Create<ICustomFieldRepository>(uow); }
		protected IPATaskRepository CreateJobMergeExporterRepo(IUnitOfWork uow) { return _repositoryFactory.Create<IPATaskRepository>(uow); }

		/// <summary>
		/// The default company the merges use (an import's rows without a company go to it) is
		/// company 1 (Company.DefaultCompanyId); making another company the default is refused.
		/// </summary>
		public void UpdateDefaultCompanyInline(int companyId)
		{
			if (companyId != Company.DefaultCompanyId)
				throw new System.InvalidOperationException("The default company is company " + Company.DefaultCompanyId + "; it can't be changed.");
		}

		protected static void LogException(NLog.Logger log, string item, System.Exception ex)
		{
			log.Error(ex, item);
		}
		public BaseJobMergeService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory) : base(unitOfWorkFactory, repositoryFactory)
		{

		}

		/// <summary>
		/// Lists every stored custom field with its own merge code, then adds the five common
		/// fields only where a stored field doesn't already use that ID. Nothing is marked as
		/// overridden.
		/// </summary>
		public List<CustomFieldMergeCode> GetDefaultFieldMergeCodes()
		{
			using (IUnitOfWork uow = _unitOfWorkFactory.CreateUnitOfWork())
			{
				ICustomFieldRepository fieldRepo = _repositoryFactory.Create<ICustomFieldRepository>(uow);
				List<CustomFieldMergeCode> mergeCodes = new List<CustomFieldMergeCode>();
				List<CustomField> fields = fieldRepo.ListAll();
				foreach (CustomField f in fields)
				{
					mergeCodes.Add(new CustomFieldMergeCode()
					{
						FieldId = f.FieldId,
						Caption = f.Caption,
						MergeCode = f.MergeCode,
						Overridden = false
					});
				}

				// Built-in fields are added with fixed captions and merge codes, so a stored field
				// with the same ID takes precedence over them.
				if (!mergeCodes.Any(o => o.FieldId == ((int)CommonCustomFieldID.Username)))
				{
					mergeCodes.Add(new CustomFieldMergeCode()
					{
						FieldId = (int)CommonCustomFieldID.Username,
						Caption = "Username",
						MergeCode = "UserName",
						Overridden = false
					});
				}

				if (!mergeCodes.Any(o => o.FieldId == ((int)CommonCustomFieldID.InitialCost)))
				{
					mergeCodes.Add(new CustomFieldMergeCode()
					{
						FieldId = (int)CommonCustomFieldID.InitialCost,
						Caption = "Initial Cost",
						MergeCode = "InitialCost",
						Overridden = false
					});
				}

				if (!mergeCodes.Any(o => o.FieldId == ((int)CommonCustomFieldID.FinalCost)))
				{
					mergeCodes.Add(new CustomFieldMergeCode()
					{
						FieldId = (int)CommonCustomFieldID.FinalCost,
						Caption = "Final Cost",
						MergeCode = "FinalCost",
						Overridden = false
					});
				}

				if (!mergeCodes.Any(o => o.FieldId == ((int)CommonCustomFieldID.CostCenterGuid)))
				{
					mergeCodes.Add(new CustomFieldMergeCode()
					{
						FieldId = (int)CommonCustomFieldID.CostCenterGuid,
						Caption = "Cost Center Guid",
						MergeCode = "CostCenterGuid",
						Overridden = false
					});
				}

				if (!mergeCodes.Any(o => o.FieldId == ((int)CommonCustomFieldID.CostCenter)))
				{
					mergeCodes.Add(new CustomFieldMergeCode()
					{
						FieldId = (int)CommonCustomFieldID.CostCenter,
						Caption = "Cost Center",
						MergeCode = "CostCenter",
						Overridden = false
					});
				}

				return mergeCodes;
			}
		}


		/// <summary>
		/// Applies one merge code override to the list in place. IDs below 200 are rejected, and so
		/// is any merge code that matches a default, so an override can never shadow a built-in
		/// code.
		/// </summary>
		protected ValidateResult UpdateFieldMergeCodeOverrides(int fieldId, string mergeCode, List<CustomFieldMergeCode> overrides)
		{
			ValidateResult result = new ValidateResult();

			// Strip out code in fields with ID < 200
			if (fieldId < 200)
			{
				result.AddError(mergeCode, fieldId.ToString());
			}

			// Check to see if the field merge code is already in the default ones
			if (result.Success && (Instance ?? this).GetDefaultFieldMergeCodes().Any(o => o.MergeCode == mergeCode))
			{
				result.AddError(mergeCode, fieldId.ToString());
			}

			if (result.Success)
			{
				// Overrides are keyed by field ID, so Single relies on there being at most one
				// entry per field in the list.
				if (overrides.Any(o => o.FieldId == fieldId))
				{
					// Update the existing override
					CustomFieldMergeCode toUpdate = overrides.Single(o => o.FieldId == fieldId);
					toUpdate.MergeCode = mergeCode;
					// Overridden is ignored from XML serialization, so we'll just refetch it on the way out the door.
					toUpdate.Overridden = true;
				}
				else
				{
					// Need to add the override
					overrides.Add(new CustomFieldMergeCode()
					{
						FieldId = fieldId,
						MergeCode = mergeCode
					});
				}
			}

			return result;
		}

	}

	/// <summary>
	/// The built-in fields every merge carries besides the stored custom fields; their IDs are
	/// below 200, the range no override may use.
	/// </summary>
	public enum CommonCustomFieldID
	{
		Username = 1,
		InitialCost,
		FinalCost,
		CostCenterGuid,
		CostCenter
	}

	/// <summary>
	/// One custom field and its merge code. Only FieldId and MergeCode are serialized to XML, so
	/// Caption and Overridden are lost on a round trip and have to be filled in again after
	/// loading.
	/// </summary>
	public class CustomFieldMergeCode
	{
		private int fieldId = 0;
		private string fieldCaption = null;
		private string fieldMergeCode = null;
		private bool fieldMergeCodeOverridden = false;

		public int FieldId { get { return fieldId; } set { fieldId = value; } }
		[XmlIgnore] public string Caption { get { return fieldCaption; } set { fieldCaption = value; } }
		public string MergeCode { get { return fieldMergeCode; } set { fieldMergeCode = value; } }
		[XmlIgnore] public bool Overridden { get { return fieldMergeCodeOverridden; } set { fieldMergeCodeOverridden = value; } }

		public CustomFieldMergeCode()
		{
		}
	}
}
