using System;
using System.Xml.Serialization;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.CopyAuditModels
{
	/// <summary>
	/// The base Activity for CopyAudit
	/// </summary>
	[XmlInclude(type: typeof(ManualCopyActivity))]
	[XmlInclude(type: typeof(NCAActivity))]
	[XmlInclude(type: typeof(ManualFaxActivity))]
	[XmlInclude(type: typeof(PostalActivity))]
	[XmlInclude(type: typeof(MiscActivity))]
	[XmlInclude(type: typeof(ManualScanActivity))]
	public abstract class Activity : Models.IModelValidate
	{
		/// <summary>
		/// Type of authentication required to complete an activity
		/// </summary>
		private AuthentTypes authentType;

		/// <summary>
		/// An instance of the prompts
		/// </summary>
		private Prompts prompts;

		/// <summary>
		/// The default size of paper
		/// </summary>
		private int defaultPaperSizeId;

		/// <summary>
		/// Description of the activity
		/// </summary>
		protected string _description;

		/// <summary>
		/// Gets the type of activity
		/// </summary>
		public abstract ActivityTypes ActivityType { get; }

		/// <summary>
		/// Gets the type of the job for cost purposes
		/// </summary>
		public abstract PAJobType JobType { get; }

		/// <summary>
		/// Subclasses need a public parameterless constructor for the XmlSerializer registered
		/// through the XmlInclude attributes.
		/// </summary>
		public Activity()
		{
		}

		/// <summary>
		/// The Authentication type required by the activity
		/// </summary>
		public AuthentTypes AuthentType
		{
			get
			{
				return this.authentType;
			}
			set
			{
				this.authentType = value;
			}
		}

		/// <summary>
		/// Description of the billing code.
		/// </summary>
		public string Description
		{
			get
			{
				return this._description;
			}
			// set by the screen and by the XML the copier's Config keeps
			set
			{
				this._description = value;
			}
		}

		/// <summary>
		/// An instance of the prompts for this activity
		/// </summary>
		public Prompts Prompts
		{
			get
			{
				return this.prompts;
			}
			set
			{
				this.prompts = value;
			}
		}

		/// <summary>
		/// The default paper size id is stored as given. It is not checked against the paper sizes
		/// in Prompts.
		/// </summary>
		public int DefaultPaperSizeId
		{
			get
			{
				return this.defaultPaperSizeId;
			}
			set
			{
				this.defaultPaperSizeId = value;
			}
		}

		/// <summary>
		/// Converts the current object to the base that contains basic information so we can preserve this in the BillingCodeRules instance
		/// </summary>
		public virtual BasicRulesOwner ToBasicRulesOwner()
		{
			// The Prompts instance must be set before this is called, because every prompt field
			// is read from it. A null Prompts throws NullReferenceException. ForPrinters and
			// ForCopiers are always false for these activities.
			return new BasicRulesOwner
			{
				Description = this._description,
				ForPrinters = false,
				ForCopiers = false,
				WorkflowActivityType = ActivityType,
				FrameNativePrompts = this.prompts.FrameNativePrompts,
				AllowDiscountCodes = this.prompts.AllowDiscountCodes,
				AllowExpenseCodes = this.prompts.AllowExpenseCodes,
				AllowJobCodes = this.prompts.AllowJobCodes,
				AllowPOCodes = this.prompts.AllowPOCodes,
				AllowProjectCodes = this.prompts.AllowProjectCodes,
				AllowAdHocCharges = this.prompts.AllowAdHocCharges,
				AllowRateProfiles = this.prompts.AllowRateProfiles,
				AllowDescriptions = this.prompts.AllowDescriptions,
				AllowPaperSizes = this.prompts.AllowPaperSizes,
				AllowPaperTypes = this.prompts.AllowPaperTypes,
				AllowDoNotBillOption = this.prompts.AllowDoNotBill,
				AllowPONumbers = this.prompts.AllowPONumbers,
				AllowClients = this.prompts.AllowClients,
				AllowMatters = this.prompts.AllowMatters,
				_DiscountCodes = this.prompts.DiscountCodes,
				_ExpenseCodes = this.prompts.ExpenseCodes,
				_JobCodes = this.prompts.JobCodes,
				_POCodes = this.prompts.POCodes,
				_ProjectCodes = this.prompts.ProjectCodes,
				_RateProfiles = this.prompts.RateProfiles,
				_PaperSizes = this.prompts.PaperSizes,
				_PaperTypes = this.prompts.PaperType,
				_AdHocCharges = this.prompts.AdHocCharges,
				AuthentType = this.prompts.AuthentType,
				CallWebServices = this.prompts.CallWebServices,
				AllowPreSetAmounts = this.prompts.AllowPreSetAmounts,
				_PreSetAmounts = this.prompts.PreSetAmounts
			};
		}

		/// <summary>
		/// Translate settings from the basicRulesOwner.
		/// </summary>
		/// <param name="updateFrom"></param>
		public virtual void FromBasicRulesOwner(BasicRulesOwner updateFrom)
		{
			// Only the description and authentication type are read back. Prompt settings written
			// by ToBasicRulesOwner are not restored here.
			this._description = updateFrom.Description;
			this.authentType = updateFrom.AuthentType;
		}

		/// <summary>
		/// The base validation always succeeds. MiscActivity relies on this, because it has no cost
		/// or description checks of its own.
		/// </summary>
		public virtual ValidateResult Validate()
		{
			return new ValidateResult();
		}
	}

	/// <summary>
	/// Manual copy activity
	/// <para>Holds the information required to process a manual copy activity.</para>
	/// </summary>
	public class ManualCopyActivity : Activity
	{
		/// <summary>
		/// B/W cost of the manual copying activity
		/// </summary>
		private decimal bwCost;

		/// <summary>
		/// Color cost of the manual copying activity
		/// </summary>
		private decimal colorCost;

		public ManualCopyActivity()
		{
		}

		/// <summary>
		/// Gets the activity type
		/// <para>ActivityTypes.ManualCopy</para>
		/// </summary>
		public override ActivityTypes ActivityType
		{
			get
			{
				return ActivityTypes.ManualCopy;
			}
		}

		/// <summary>
		/// Gets the type of the job for cost purposes
		/// </summary>
		public override PAJobType JobType
		{
			get
			{
				return Models.PAJobType.Copy;
			}
		}

		/// <summary>
		/// The B/W cost of handling the activity
		/// </summary>
		public decimal BWCost
		{
			get
			{
				return this.bwCost;
			}
			set
			{
				this.bwCost = value;
			}
		}

		/// <summary>
		/// The Color cost of handling the activity
		/// </summary>
		public decimal ColorCost
		{
			get
			{
				return this.colorCost;
			}
			set
			{
				this.colorCost = value;
			}
		}

		/// <summary>
		/// Validates against the DB constraints.
		/// </summary>
		/// <returns>ValidateResult</returns>
		public override ValidateResult Validate()
		{
			var _result = new ValidateResult();

			// "(New)" is handled as a placeholder description and reported as a uniqueness error
			// with code 5027. Any other text is not compared with stored descriptions here.
			if (this._description == "(New)")
				_result.APIErrors.Add(new ValidateAPIError(apiErrorCode: 5027 /* notunique */, cultureIndependentMessage: "Description must be unique.", errorType: ValidationErrorType.APIError));

			// The 255-character limit matches TrimLength's default. A null description passes both
			// description checks.
			if (this._description != null && this._description.Length > 255)
				_result.APIErrors.Add(new ValidateAPIError(apiErrorCode: 5021, cultureIndependentMessage: "Description must not exceed 255 characters.", errorType: ValidationErrorType.APIError));

			// Both charges are checked independently, so two 5047 errors can be returned together.
			// A charge of zero is allowed.
			if (this.colorCost < 0)
				_result.APIErrors.Add(new ValidateAPIError(apiErrorCode: 5047 /* negativenumber */, cultureIndependentMessage: "Color Copy Charge can not be negative.", errorType: ValidationErrorType.APIError));

			if (this.bwCost < 0)
				_result.APIErrors.Add(new ValidateAPIError(apiErrorCode: 5047 /* negativenumber */, cultureIndependentMessage: "Black & White Copy Charge can not be negative.", errorType: ValidationErrorType.APIError));

			return _result;
		}
	}

	/// <summary>
	/// Manual Fax Activity
	/// <para>Holds the information required to process and save a manual fax activity</para>
	/// </summary>
	public class ManualFaxActivity : Activity
	{
		/// <summary>
		/// Cost of the activity
		/// </summary>
		private decimal cost;

		/// <summary>
		/// The parameterless constructor is needed for XML deserialization.
		/// </summary>
		public ManualFaxActivity()
		{
		}

		/// <summary>
		/// Gets the activity type
		/// <para>ActivityTypes.ManualFax</para>
		/// </summary>
		public override ActivityTypes ActivityType
		{
			get
			{
				return ActivityTypes.ManualFax;
			}
		}

		/// <summary>
		/// Gets the type of the job for cost purposes
		/// </summary>
		public override PAJobType JobType
		{
			get
			{
				return Models.PAJobType.Fax;
			}
		}

		/// <summary>
		/// The cost of the activity
		/// </summary>
		public decimal Cost
		{
			get
			{
				return this.cost;
			}
			set
			{
				this.cost = value;
			}
		}

		public override ValidateResult Validate()
		{
			var _result = new ValidateResult();

			if (this._description == "(New)")
				_result.APIErrors.Add(new ValidateAPIError(apiErrorCode: 5027 /* notunique */, cultureIndependentMessage: "Description must be unique.", errorType: ValidationErrorType.APIError));

			if (this._description != null && this._description.Length > 255)
				_result.APIErrors.Add(new ValidateAPIError(apiErrorCode: 5021, cultureIndependentMessage: "Description must not exceed 255 characters.", errorType: ValidationErrorType.APIError));

			// A fax charge of zero is allowed. Only values below zero add error 5047.
			if (this.cost < 0)
				_result.APIErrors.Add(new ValidateAPIError(apiErrorCode: 5047 /* negativenumber */, cultureIndependentMessage: "Fax Charge can not be negative.", errorType: ValidationErrorType.APIError));

			return _result;
		}
	}

	/// <summary>
	/// ManualScan Activity
	/// </summary>
	public class ManualScanActivity : Activity
	{
		/// <summary>
		/// Cost of the activity
		/// </summary>
		private decimal cost;

		public ManualScanActivity()
		{
		}

		/// <summary>
		/// Gets the activity type
		/// <para>ActivityTypes.ManualScan</para>
		/// </summary>
		public override ActivityTypes ActivityType
		{
			get
			{
				return ActivityTypes.ManualScan;
			}
		}

		/// <summary>
		/// Gets the type of the job for cost purposes
		/// </summary>
		public override PAJobType JobType
		{
			get
			{
				// The cost job type for a manual scan is PAJobType.SendKeys, not a scan-specific
				// value. Cost lookup is keyed on that type.
				return Models.PAJobType.SendKeys;
			}
		}

		/// <summary>
		/// The cost of the activity
		/// </summary>
		public decimal Cost
		{
			get
			{
				return this.cost;
			}
			set
			{
				this.cost = value;
			}
		}

		public override ValidateResult Validate()
		{
			var _result = new ValidateResult();

			if (this._description == "(New)")
				_result.APIErrors.Add(new ValidateAPIError(apiErrorCode: 5027 /* notunique */, cultureIndependentMessage: "Description must be unique.", errorType: ValidationErrorType.APIError));

			if (this._description != null && this._description.Length > 255)
				_result.APIErrors.Add(new ValidateAPIError(apiErrorCode: 5021, cultureIndependentMessage: "Description must not exceed 255 characters.", errorType: ValidationErrorType.APIError));

			// The scan rules match the fax rules: the "(New)" placeholder, at most 255 characters,
			// and a charge that is not negative.
			if (this.cost < 0)
				_result.APIErrors.Add(new ValidateAPIError(apiErrorCode: 5047 /* negativenumber */, cultureIndependentMessage: "Scan Charge can not be negative.", errorType: ValidationErrorType.APIError));

			return _result;
		}
	}

	/// <summary>
	/// Misc Activity
	/// </summary>
	public class MiscActivity : Activity
	{
		/// <summary>
		/// MiscActivity has no charge of its own and keeps the base Validate, so it always
		/// validates without errors.
		/// </summary>
		public MiscActivity()
		{
		}

		/// <summary>
		/// Gets the activity type
		/// <para>ActivityTypes.Misc</para>
		/// </summary>
		public override ActivityTypes ActivityType
		{
			get
			{
				return ActivityTypes.Misc;
			}
		}

		/// <summary>
		/// Gets the type of the job for cost purposes
		/// </summary>
		public override PAJobType JobType
		{
			get
			{
				return PAJobType.Misc;
			}
		}
	}
}
