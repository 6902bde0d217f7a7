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
		public LanneTiaUserImporter() : this(new UserService(), null, null, null, null, null) { }

		public LanneTiaUserImporter(IUserService userService, IUserProfileService userProfileService, ISecurityProfileService securityProfileService, ISettingsRetrieveService settingsService, IUserImportExportService userImportExportService, IGroupService groupService) : base(userService, userProfileService, securityProfileService, settingsService, userImportExportService, groupService) { }

		public IFileImportSource ImportFrom
		{
			get { return Source as IFileImportSource; }
		}

		public async override Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
		{
			// The files are collected from the import source first, then imported one by one.
			var collected = await ImportFrom.CollectAsync(concierge).ConfigureAwait(false);
			if (!collected.Success)
				return new PATaskResult { State = PATaskResultState.Failed, Message = collected.ToString() };
			var tempResult = PerformImport(concierge, collected.CollectedFiles);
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
				// An empty first column gives a new random Guid as the user's unique key.
				var user = new User
				{
					IsActive = true,
					Guid = fileData[0].Length > 0
						? Guid.Parse(GuidValueTrim(fileData[0]))
						: Guid.NewGuid()
				};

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
					user.Network.RequirePasswordResetAtNextLogin =
						string.IsNullOrEmpty(fileData[15]) || fileData[15] == "0";
				}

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
					// The following properties are not in the flag file: AdministratorMode, Report, PrintFromBranch, StatusReportingEnabled
					// The user gets the importer's security profile; the row names it.
					user.SecurityProfile = new SecurityProfile
					{
						SecurityProfileId = SecurityProfileId,
						Profilename = fileData[5].Length > 0 ? fileData[5] : "",
						CanLoginToPA = Convert.ToBoolean(fileData[7]),
						// fileData[8] from input above: network
						ReportViewer = Convert.ToBoolean(fileData[12]),
					};
					// Credit charging is set only when there are more than 20 columns, so a row
					// with exactly 20 columns is not charged to a credit account.
					if (fileData.Length > 20)
					{
						// explicit user to team credit group charging
						user.AccountNo = fileData[19].Length > 0 ? fileData[19] : null;
					}
				}
				if (fileData.Length > 6)
				{
					// The user gets the importer's usage profile.
					user.Profile = new UserProfile
					{
						UserProfileId = UserProfileId,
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
