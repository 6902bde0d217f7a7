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
		public ZalnoBexUserImporter() : this(new UserService(), null, null, null, null, null) { }

		public ZalnoBexUserImporter(IUserService userService, IUserProfileService userProfileService, ISecurityProfileService securityProfileService, ISettingsRetrieveService settingsService, IUserImportExportService userImportExportService, IGroupService groupService) : base(userService, userProfileService, securityProfileService, settingsService, userImportExportService, groupService) { }

		public IFileImportSource ImportFrom
		{
			get { return Source as IFileImportSource; }
		}

		public async override Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
		{
			// The format's columns are tab-separated; column 17 holds a comma-separated list.
			Delimiter = "\t";
			var collected = await ImportFrom.CollectAsync(concierge).ConfigureAwait(false);
			if (!collected.Success)
				return new PATaskResult { State = PATaskResultState.Failed, Message = collected.ToString() };
			var tempResult = PerformImport(concierge, collected.CollectedFiles);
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
				// This format reads fixed columns up to 31 without length checks, so any shorter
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

				// The user gets the importer's usage and security profiles; column 17 names the
				// security profile and lists its flags.
				user.Profile = new UserProfile
				{
					UserProfileId = UserProfileId,
					Name = $"{user.FirstName} {user.LastName}",
				};

				user.SecurityProfile = new SecurityProfile
				{
					SecurityProfileId = SecurityProfileId,
					Profilename = !string.IsNullOrEmpty(fileData[17]) ? fileData[17].Split(',')[0] : null,
					CanLoginToPA = fileData[17].Split(',').Length > 3 && fileData[17].Split(',')[3] == "1",
					ReportViewer = fileData[17].Split(',').Length > 7 && fileData[17].Split(',')[7] == "1",
				};

				user.AccountNo = fileData[31].Length > 0 ? fileData[31] : null;

				return user;
			}
			catch(Exception ex)
			{
				throw new PAImportUserException(Texts.ErrorProcessingDetails, ex);
			}
		}
	}
}
