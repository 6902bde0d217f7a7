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
	public class ZalnoBexUserImporter : FileBaseUserImporter, IFileImporter
	{
		public ZalnoBexUserImporter() { }

		public ZalnoBexUserImporter(IUserService userService, IUserProfileService userProfileService, ISecurityProfileService securityProfileService, ISettingsRetrieveService settingsService, IUserImportExportService userImportExportService, IGroupService groupService) : base(userService, userProfileService, securityProfileService, settingsService, userImportExportService, groupService) { }

		public IFileImportSource ImportFrom
		{
			get { return IFileImportSource.ZalnoBexFormat; }
		}

		public async override Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
		{
			var tempResult = await Task.FromResult(PerformImport(concierge, concierge.CollectedFiles)).ConfigureAwait(false);
			return PATaskResult.CreateSuccessResult(string.Format(Texts.Processing_CompletedTask_DetailedF, ToDescriptiveText(tempResult)));
		}

		public ImportFileResult PerformImport(IPATaskConcierge concierge, List<string> collectedFiles)
		{
			return PerformFileImport(concierge, collectedFiles);
		}

		/// <summary>
		/// This method expects Delmiter to be set as part of ExecuteAsync calls
		/// </summary>
		/// <param name="fileData">This should be a string array of the size of the file's row data.</param>
		/// <param name="logger">A concierge to the system</param>
		/// <returns>Models.User</returns>
		protected override User ConstructUserFromFileData(string[] fileData, IPATaskLogger logger)
		{
			try
			{
				// This format reads fixed columns up to 44 without length checks, so any shorter
				// row fails as a whole.
				var user = new User
				{
					// New users will need an ID generated...
					Guid = fileData[0].Length > 0
						? Guid.Parse(GuidValueTrim(fileData[0]))
						: Guid.NewGuid(),
					Network = new PANetwork
					{
						NetworkName = fileData[1],          //  Required.

						RequirePasswordResetAtNextLogin = string.IsNullOrEmpty(fileData[10]) || fileData[10] == "0",
						NetworkType = PANetworkType.PADatabase
					},
					Email = fileData[2].Length > 0 ? fileData[2] : "",

					FirstName = fileData[3].Length > 0 ? fileData[3] : "",
					LastName = fileData[4].Substring(0, Math.Min(fileData[4].Length, IUserProperties.LAST_NAME_MAX_LENGTH))
				};

				// The name is replaced by the domain-prefixed form; the base class then scrubs it
				// back to the part after the last backslash.
				user.Network.NetworkName = user.Network.NetworkNameWithDomainPrefix;

				//  11, 12, 13, 14
				user.Balance = decimal.Parse(fileData[11]);
				user.ColorBalance = decimal.Parse(fileData[12]);
				user.Additional = decimal.Parse(fileData[13]);
				user.AdditionalColor = decimal.Parse(fileData[14]);

				user.Profile = new UserProfile
				{
					Name = $"{user.FirstName} {user.LastName}",
					ProfileId = fileData[15].Length > 0
						? Guid.Parse(GuidValueTrim(fileData[15]))
						: Guid.NewGuid(),

					HideFromView = fileData[16] != "2",

					AvailableAllowances = new PAAllowance[2] {
						MapAllowancesFromStorage(fileData[19]),
						MapAllowancesFromStorage(fileData[20])
					},

					MailingChangeFlag = fileData[23] == "2"
				};

				user.SecurityProfile = new SecurityProfile
				{
					ProfileId = fileData[15].Length > 0
						? Guid.Parse(GuidValueTrim(fileData[15]))
						: Guid.NewGuid(), // will add security profile once all users uploaded to prevent duplicates
					Profilename = !string.IsNullOrEmpty(fileData[17]) ? fileData[17].Split(',')[0] : null,
					RequiresInteractionPin = fileData[17].Split(',').Length > 2 && fileData[17].Split(',')[2] == "1",
					CanLoginToPA = fileData[17].Split(',').Length > 3 && fileData[17].Split(',')[3] == "1",
					CanImpersonate = fileData[17].Split(',').Length > 5 && fileData[17].Split(',')[5] == "1",
					RequiresDepartmentCodeToPrint = fileData[17].Split(',').Length > 6 && fileData[17].Split(',')[6] == "1",
					ReportViewer = fileData[17].Split(',').Length > 7 && fileData[17].Split(',')[7] == "1",
					AdministratorMode = fileData[17].Split(',').Length > 8 && fileData[17].Split(',')[8] == "1",
					RequiresCostCenterToPrint = fileData[17].Split(',').Length > 15 && fileData[17].Split(',')[15] == "1",

					PersonalAccountManaged = fileData[21] == "0",
					RequiresApprovalToPrint = fileData[22] == "2",


					CreditAccount = fileData[31].Length > 0 ? fileData[31] : null,
					CanOnlyChargeTo = fileData[44] == "3"
									  ? BrareTra.RALNOTEC.Models.PrintChargeTo.CreditAccount
									  : BrareTra.RALNOTEC.Models.PrintChargeTo.PrintingClient,
				};

				user.Notification = new NotificationOptions
				{
					RequesExtensionAlertScheduleOption = NotificationOptions.UpdateBalanceToLow,
					RequestToppingUpAlert = NotificationOptions.UpdateBalanceToLow,
					//if any of window alive state set to (1) then its enabled
					JobCompletedAlert = fileData[34] == "1" || fileData[34] == "3" || fileData[34] == "5" || fileData[34] == "7"
				};

				user.StatusReporting = new StatusReportingOptions
				{
					AlertScheduleOption = StatusReportingOptions.Never,
				};

				var idleTimout = TryConvertToInt(fileData[35]);
				logger.Information(string.Format(Texts.UserActionIdleTimeout, idleTimout, idleTimout.TimeoutFormatHelper()));
				// An idle timeout of 0 is passed as true.
				user.PerformNotDefinedFor(idleTimout == 0);

				return user;
			}
			catch(Exception ex)
			{
				throw new PAImportUserException(Texts.ErrorProcessingDetails, ex);
			}
		}
	}
}
