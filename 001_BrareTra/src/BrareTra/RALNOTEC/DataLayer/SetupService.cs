/*
 * Declares a setup service whose members are named for database initialization, license-driven
 * profile updates, setup state access and seeding of company, computer, printer, profile,
 * transaction code and paper size tables. Every member body here is empty. The methods that return
 * ValidateResult give null, GetState gives the default PASetupState, SetState and the Init helpers
 * do nothing, and both constructors discard their arguments. Callers that read Success from these
 * results must test for null first, because no ValidateResult object is ever produced.
 */
namespace BrareTra.RALNOTEC.DataLayer
{
	using NLog;
	using BrareTra.Common.DataLayer;
	using Models;

	public class SetupService : BaseService, ISetupService
	{
		//********************************************************************************
		// Constructors
		//********************************************************************************
		#region Constructors
		public SetupService() { }

		/// <summary>
		/// The factory arguments are not stored, so passing them changes nothing compared with the
		/// parameterless constructor.
		/// </summary>
		public SetupService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory) { }
		#endregion

		//********************************************************************************
		// Service Methods
		//********************************************************************************
		#region Service Methods
		public ValidateResult InitializeDatabase() { return null; }
		#endregion

		//********************************************************************************
		// Service Helper Methods
		//********************************************************************************
		#region Service Helpers
		public ValidateResult UpdateProfilesForLicense(PALicenseFeatures license) { return null; }
		#endregion

		//********************************************************************************
		// Service API Methods
		//********************************************************************************
		#region Service Api Methods
		public PASetupState GetState() { return default(PASetupState); }

		/// <summary>
		/// Takes the state but keeps nothing, so a later GetState still returns the default
		/// PASetupState and not the value passed here.
		/// </summary>
		public void SetState(PASetupState state) { }

		/// <summary>
		/// Returns null like the other ValidateResult methods, so there is no success flag to
		/// inspect.
		/// </summary>
		public ValidateResult SetDefaultTimeZoneAndLocaleToLocal() { return null; }
		#endregion

		//********************************************************************************
		// Service Setup Methods
		//********************************************************************************
		#region Setup Methods
		private ValidateResult InitializeCompanyTable() { return null; }

		private ValidateResult InitializeComputerTable() { return null; }

		private ValidateResult InitializePrinterTable() { return null; }

		private ValidateResult InitializeSecurityProfilesTable() { return null; }

		private ValidateResult InitializeUserProfilesTable() { return null; }

		private ValidateResult InitializePrintProfilesTable() { return null; }

		private ValidateResult InitializeTransactionCodeTable() { return null; }

		private ValidateResult InitializePaperSizeTable() { return null; }

		private void InitSecurityProfileDefault(ISecurityProfileRepository securityProfileRepository, string globalRole, string statusRole, PAPolicies policies) { }

		private void InitUserProfileDefault(IUserProfileRepository userProfileRepository, string globalRole, PATrackOption trackOption) { }

		private void InitPrintProfileDefault(IPrintProfileRepository printProfileRepository, string globalRole, PATrackOption trackOption, bool trackInUsers = false) { }

		private void InitTransactionCode(ITransactionCodeRepository transactionCodeRepository, string globalRole, int localCompanyId) { }

		/// <summary>
		/// Accepts size units, dimensions and four margins as plain ints but uses none of them, so
		/// no range or unit check happens here.
		/// </summary>
		private void InitPaperSizeDefault(IPaperSizeRepository paperSizeRepository, string globalRole, int localCompanyId, PAPaperSizeUnits sizeUnits, int width, int height, int marginLeft, int marginRight, int marginTop, int marginBottom) { }
		#endregion
	}
}
