using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.UserImportExport.Exceptions;

namespace BrareTra.RALNOTEC.UserImportExport
{
	/// <summary>
	/// Provide the logic for importing users from PA 6 and earlier versions.
	///
	/// Note the class name has the number of the version - but the text of this comment has no numbers to
	/// avoid documentation tools producing reports that have the same text under more than one code entity.
	/// </summary>
	public class LanneTiaUserImporter : FileBaseUserImporter, IFileImporter
	{
		public LanneTiaUserImporter() { }

		public LanneTiaUserImporter(IUserService userService, IUserProfileService userProfileService, ISecurityProfileService securityProfileService, ISettingsRetrieveService settingsService, IUserImportExportService userImportExportService, IGroupService groupService) : base(userService, userProfileService, securityProfileService, settingsService, userImportExportService, groupService) { }

		public IFileImportSource ImportFrom
		{
			get { return IFileImportSource.LanneTiaFormat; }
		}

		public async override Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
		{
			// The import runs synchronously before the await, so this method completes on the
			// caller's thread.
			var tempResult = await Task.FromResult(PerformImport(concierge, concierge.CollectedFiles)).ConfigureAwait(false);
			return PATaskResult.CreateSuccessResult(string.Format(Texts.Processing_CompletedImportingSummaryF, ToDescriptiveText(tempResult)));
		}

		public ImportFileResult PerformImport(IPATaskConcierge concierge, List<string> collectedFiles)
		{
			return PerformFileImport(concierge, collectedFiles);
		}

		/// <summary>
		/// Constructs a user from the file data provided.  It understands the file is CSV and contains
		/// the fields below.  It is column based data, so it can handle quite a bit of data in a single line.
		///
		/// Note: Because this is legacy support, the accepted format will always be UTF-8 BOM.
		/// </summary>
		/// <param name="fileData"></param>
		/// <param name="logger"></param>
		/// <returns></returns>
		protected override User ConstructUserFromFileData(string[] fileData, IPATaskLogger logger)
		{
			try
			{
				// An empty first column gives a new random Guid, so a row without an id imports as
				// a new user every time.
				var user = new User
				{
					Guid = fileData[0].Length > 0
						? Guid.Parse(GuidValueTrim(fileData[0]))
						: Guid.NewGuid()
				};

				if (fileData.Length > 13)
				{
					user.Title = fileData[13].Length > 0 ? fileData[13] : "";
				}
				if (fileData.Length > 16)
				{
					// Column 16 is parsed before the name, so a bad disabled flag fails the row
					// even when the name is valid.
					user.Network = new PANetwork
					{
						IsDisabled = Convert.ToBoolean(fileData[16])
					};
				}
				if (fileData.Length > 1)
				{
					// Blank network names or "?" are not valid and should be ignored.
					if (!string.IsNullOrEmpty(fileData[1]) && (fileData[1] != "?") && (fileData[1].ToLower() != "none"))
					{
						user.Network = user.Network
							?? new PANetwork
							{
								IsDisabled = false
							};
						user.Network.NetworkName = fileData[1].Length > 0 ? fileData[1] : "";
						// Column 8 is read without a length check; a row with 2 to 8 columns
						// throws here and is counted as an error.
						user.Network.DomainName = fileData[8].Length > 0 ? fileData[8] : null;
						user.Network.NetworkType = BrareTra.RALNOTEC.Models.PANetworkType.PADatabase;
					}
				}
				if (fileData.Length > 15)
				{
					// With more than 15 columns but no usable name, Network can still be null here
					// and the row fails.
					user.Network.RequirePasswordResetAtNextLogin =
						string.IsNullOrEmpty(fileData[15]) || fileData[15] == "0";
				}

				// With one column, or with fewer than 17 columns and an unusable name, Network is
				// null and this throws NullReferenceException, which is wrapped like any other
				// failure.
				if (string.IsNullOrEmpty(user.Network.NetworkName)) {
					throw new PAImportUserException(Texts.NetworkNameRequired);
				}

				if (fileData.Length > 2)
				{
					user.Email = fileData[2].Length > 0 ? fileData[2] : "";
				}
				if (fileData.Length > 3)
				{
					user.FirstName = fileData[3].Length > 0 ? fileData[3] : "";
				}
				if (fileData.Length > 4)
				{
					user.LastName = fileData[4].Length > 0 ? fileData[4].Substring(0, Math.Min(fileData[4].Length, IUserProperties.LAST_NAME_MAX_LENGTH)) : "";
				}
				if (fileData.Length > 5)
				{
					// The following properties are not in the flag file: AdministratorMode, EvnoNia, PrintFromBranch, StatusReportingEnabled
					user.SecurityProfile = new SecurityProfile
					{
						ProfileId = fileData[5].Length > 0 ? Guid.Parse(fileData[5]) : Guid.NewGuid(),
						Profilename = fileData[5].Length > 0 ? fileData[5] : "",
						// PrintAsShadow appears in flag file, but doesn't appear to be implemented.
						RequiresInteractionPin = Convert.ToBoolean(fileData[6]),
						CanLoginToPA = Convert.ToBoolean(fileData[7]),
						// fileData[8] from input above: network
						CanImpersonate = Convert.ToBoolean(fileData[10]),
						RequiresDepartmentCodeToPrint = Convert.ToBoolean(fileData[11]),
						ReportViewer = Convert.ToBoolean(fileData[12]),
						PersonalAccountManaged = Convert.ToBoolean(fileData[17]),
						RequiresApprovalToPrint = Convert.ToBoolean(fileData[18]),
					};
					// Credit charging is set only when there are more than 20 columns, so a row
					// with exactly 20 columns is not charged to a credit account.
					if (fileData.Length > 20)
					{
						// explicit user to team credit group charging
						user.SecurityProfile.CreditAccount = fileData[19].Length > 0 ? fileData[19] : null;
						user.SecurityProfile.CanOnlyChargeTo =
							BrareTra.RALNOTEC.Models.PrintChargeTo.CreditAccount;
						// 20 replaced color allowances
						if (fileData.Length > 20)
						{
							user.StatusReporting = new StatusReportingOptions
							{
								AlertScheduleOption = StatusReportingOptions.Never,
							};
						}
					}
				}
				if (fileData.Length > 6)
				{
					/*
					 * 1 = Exempt. The user can print even without balance.
					 * 2 = Never Login. Users can print as another user (personal account), cannot log in generally.
					 */
					user.IsExempt = Convert.ToInt32(fileData[6]) == 1;
				}
				if (fileData.Length > 6)
				{
					user.Profile = new UserProfile
					{
						ProfileId = fileData[0].Length > 0 ? Guid.Parse(GuidValueTrim(fileData[0])) : Guid.NewGuid(),
						HideFromView = true,
						MailingChangeFlag = Convert.ToInt32(fileData[6]) == 2,
					};
				}

				// Added legacy support for version 6 files have additional columns for computer machine and IP addresses.
				// This means that a flag file can be read if the file passes that specification (no real way to know by version number).
				// We cannot do anything about computers belonging to the user - so that information will not be brought into this system unless
				// we reengineer the concepts of "terminals" and "collector machines".
				// Reference: Reference: Import-Export-Script-Files-v6-v7.xlsx, Required sheet
				// NOTE: We cannot trust an input file to have the proper number of columns even if the version claims to be PA v6.8.2.
				if (fileData.Length > 20)
				{
					user.Balance = Convert.ToDecimal(fileData[20]);
				}
				if (fileData.Length > 21)
				{
					user.Additional = Convert.ToDecimal(fileData[21]);
				}
				if (fileData.Length > 22)
				{
					user.Department = fileData[22].Length > 0 ? fileData[22] : "";
				}
				if (fileData.Length > 23)
				{
					user.Facility = fileData[23].Length > 0 ? fileData[23] : "";
				}
				if (fileData.Length > 24)
				{
					user.CostCenter = fileData[24].Length > 0 ? fileData[24] : "";
				}

				return user;
			}
			catch (Exception ex)
			{
				// The row length is logged for diagnosis, then the failure is rethrown so the base
				// class counts it as a row error.
				logger.Information($"Exception RowLength: {RowLength}, fileData.Length: {fileData.Length}");
				throw new PAImportUserException(Texts.ErrorProcessingDetails, ex);
			}
		}
	}
}
