/*
 * Imports users from delimited text files and reports what happened. PerformFileImport reads each
 * file, drops lines without the Delimiter, and has the subclass's ConstructUserFromFileData turn
 * each remaining row into a User. Each user that passes the reserved-name and allowance checks is
 * merged onto itself, saved by network name and tallied as new or changed. Each non-null user also
 * gets an import record line. After every file is processed, a summary is logged, the records are
 * sent through the concierge, and the counters are returned as an ImportFileResult.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.UserImportExport.Exceptions;

namespace BrareTra.RALNOTEC.UserImportExport
{
	public abstract class FileBaseUserImporter : UserImporter
	{
		protected int _rowLength;

		private List<string> importGroupsCache = new List<string>();
		/// <summary>
		/// Set only by the constructor that takes services; the parameterless constructor leaves it
		/// null.
		/// </summary>
		private readonly ISettingsRetrieveService _settingsService;

		/// <summary>
		/// Returning null is logged and counted as an empty-network-name error. A thrown
		/// PAImportExportException aborts the whole import, and any other exception only counts the
		/// row as an error.
		/// </summary>
		protected abstract User ConstructUserFromFileData(string[] fileData, IPATaskLogger logger);

		protected FileBaseUserImporter() { }

		protected FileBaseUserImporter(IUserService userService, IUserProfileService userProfileService, ISecurityProfileService securityProfileService, ISettingsRetrieveService settingsService, IUserImportExportService userImportExportService, IGroupService groupService)
			: base(userService, userProfileService, securityProfileService, userImportExportService, groupService)
		{
			_settingsService = settingsService;
		}

		public void Cleanup()
		{
		}

		protected int RowLength
		{
			get { return _rowLength; }
		}

		protected string GuidValueTrim(string input)
		{
			var output = Guid.Empty.ToString();
			try
			{
				// When the input contains "guid", the first six and last two characters are
				// dropped, so a 44-character input yields the 36 characters from index 6. An input
				// shorter than 8 characters makes Substring throw, and that error is rethrown as a
				// PAImportUserException.
				output = input.Contains("guid") ? input.Substring(6, input.Length - 8) : input;
			}
			catch (Exception e)
			{
				throw new PAImportUserException(string.Format(Texts.ProcessingBase_ErrorParsingGuidValue, e.Message));
			}
			return output;
		}

		protected string ScrubNetworkName(string input)
		{
			var networkNameOnly = input.Split(char.Parse(@"\")).Last();
			return networkNameOnly;            
		}

		protected ImportFileResult PerformFileImport(IPATaskConcierge concierge, List<string> collectedFiles)
		{
			var universalMessages = new List<string>();
			var userImportRecordCache = new List<string>();
			var userImportRecordCacheAdd = new List<string>();
			var importGroups = new List<Group>();

			var importedFiles = 0;
			var totalNewUsers = 0;
			var totalLoadedUsers = 0;
			var totalChangedUsers = 0;
			var totalSkippedUsers = 0;
			var totalErrors = 0;

			// Only really interesting/useful for RALNOTEC uploads, but we record this data generically regardless.
			var maxUsersRecorded = 0;
			var networkNamesFromUploadedFile = new List<string>();

			var logger = concierge.Logger;
			var users = new List<User>();

			logger.Commentary(Texts.Processing_LookingForFileForTask);

			foreach (var file in collectedFiles)
			{
				// Reads the whole file into memory at once. File.ReadAllLines detects the encoding
				// from a byte order mark and otherwise reads UTF-8.
				var dataFileLines = File.ReadAllLines(file);
				// The column that holds the group list; a row shorter than that column throws
				// inside the row loop and is counted as an error.
				var networkNameColumn = GroupColumn;

				logger.Commentary(string.Format(Texts.Processing_ReadLinesForFile, dataFileLines.Length, file));

				// A file with no lines still counts toward importedFiles below; only a warning is
				// logged.
				if (dataFileLines.Length > 0)
				{
					var validLines = new List<string>();

					//  Only take lines with delimitation.
					for (var index = 0; index < dataFileLines.Length; index++)
					{
						var dataLineEntry = dataFileLines[index];
						// Ignoring row as contents does not have correct column length
						if (!dataLineEntry.Contains(Delimiter))
						{
							// The line holds no delimiter, so this split always yields one element
							// and the logged length is 1.
							var fileData = dataLineEntry.Split(new[] { Delimiter }, StringSplitOptions.None);
							logger.Warning(string.Format(Texts.Processing_IgnoringRowInvalidContentFormat, fileData.Length));
							totalErrors++;

							universalMessages.Add(string.Format(Texts.Processing_IgnoringLineInFileInvalidContentFormat, file, (index + 1)));
							continue;
						}
						validLines.Add(dataLineEntry);
					}

					// The group list starts fresh for every file, so groups are not shared across
					// files.
					importGroups = new List<Group>();

					foreach (var dataLineEntry in validLines)
					{
						//  Split up the data, and trim the whitespace on each split section.
						var fileData = dataLineEntry.Split(new[] { Delimiter }, StringSplitOptions.None).Select(s => s.Trim()).ToArray();

						logger.Verbose(string.Format(Texts.Processing_ReadingLineFromFile, fileData.Length, file, dataLineEntry));

						try
						{
							//  Make sure the user data is correctly read and constructed.
							var user = ConstructUserFromFileData(fileData, logger);

							if (user != null)
							{
								// The reserved name "_alluser_" is rejected in any letter case;
								// the row is counted as an error.
								if (user.Network.NetworkName.ToLower() == "_alluser_")
								{
									throw new PAImportUserException(Texts._alluser__NetworkNameNotAllowed);
								}

								//  Assert this is a database user
								ApplyNetworkType(user, logger);

								// Scrubbing happens after the reserved-name check, so a name such
								// as "X\_alluser_" passes that check and is only reduced to
								// "_alluser_" here.
								var scrubbedName = ScrubNetworkName(user.Network.NetworkName);

								if (scrubbedName != user.Network.NetworkName)
								{
									logger.Commentary(string.Format(Texts.Processing_ScrubbingName, user.Network.NetworkName, scrubbedName));
								}

								//  Now continue...
								user.Network.NetworkName = scrubbedName;
								// UserName is set to the same scrubbed value, so later lookups and
								// saves use the short name.
								user.UserName = scrubbedName;
								logger.Commentary(string.Format(Texts.Processing_CheckForExistingUser, user.Network.NetworkName));
								var evaluatedUser = user;

								// Rejected users skip merging, saving, the counters and the group
								// step, but still reach the record block below.
								if (IsAllowableAndNotAdminUser(evaluatedUser))
								{
									logger.Verbose(string.Format(Texts.Commentary_CreatedUser, user.Network.NetworkName));

									logger.Commentary(string.Format(Texts.Processing_MergingWithExistingUser, user.Network.NetworkName));
									// The user is merged onto itself. Its balances are copied onto
									// the same object, and its Previous* values are reset to match
									// them.
									user = MergeUser(evaluatedUser, logger);
									SetProfileValues(user, user.UserProfile, user.SecurityProfile);

									// Stored by network name: a new name is created, a known one updated.
									var isNewUser = _userService.GetByNetworkName(user.NetworkName) == null;
									var saved = _userService.BulkInsertUser(user);
									if (!saved.Success)
									{
										throw new PAImportUserException(saved.ToString());
									}
									if (isNewUser) totalNewUsers++; else totalChangedUsers++;

									// Network names are deduplicated case-insensitively, so
									// "User1" and "user1" appear once in NetworkNamesUploaded.
									if (networkNamesFromUploadedFile.All(networkName => networkName.ToLower() != user.Network.NetworkName.ToLower()))
									{
										networkNamesFromUploadedFile.Add(user.Network.NetworkName);
									}

									// Counts every saved row, including repeats of the same name.
									maxUsersRecorded++;

									// The users list is deduplicated by exact, case-sensitive
									// name, and the last row wins. Its count becomes
									// PotentialUsers.
									users.RemoveAll(u => u.Network.NetworkName == user.Network.NetworkName);
									users.Add(user);

									//perform group membership changes
									foreach (var groupName in fileData[networkNameColumn].Split('|'))
									{
										// The group column is split on '|', so "Sales|HR" yields
										// two groups. An empty column yields one group named "".
										var existingGroup = !importGroups.Exists(x => x.Name == groupName) ? null : importGroups.FirstOrDefault(x => x.Name == groupName);
										var group = existingGroup ?? new Group();
										group.Name = groupName;
										// A fresh identification number is assigned every time a
										// group name is seen, including a group already in the
										// list.
										group.IdentificationNumber = Guid.NewGuid().ToString();
										if (!importGroups.Contains(group))
											importGroups.Add(group);
									}

									totalLoadedUsers++;
								}

								// A record line is written even for users rejected by
								// IsAllowableAndNotAdminUser.
								{
									var userRecordEntry = new[] { file, user.Network.NetworkName, "user", Constants.ImportScenario.ImportAction_Load, "unknown", MachineName };
									var actedOnByUser = string.Join(Delimiter, userRecordEntry);
									userImportRecordCache.Add(actedOnByUser);
								}

								// Skips the null-user warning below, which is reached only when
								// ConstructUserFromFileData returned null.
								continue;
							}

							logger.Warning(string.Format(Texts.Processing_IgnoringRowEmptyNetworkName, fileData.Length));
							totalErrors++;

							// Array.IndexOf returns the first matching line, so identical lines in
							// one file all report the number of the first copy.
							universalMessages.Add(string.Format(Texts.Processing_IgnoringLineInFileInvalidContentFormat, file, (Array.IndexOf(dataFileLines, dataLineEntry) + 1)));
						}
						catch (PAImportExportException importEx)
						{
							// Unlike other exceptions, this one ends the whole import. The
							// originator is notified first, and then the error is rethrown
							// wrapped.
							var abortBecauseOfIssue = String.Format(Texts.AbortBecauseOfIssueF, importEx.Message);
							concierge.OnBroadcastToOriginator(abortBecauseOfIssue);
							throw new PAImportUserException(abortBecauseOfIssue, importEx);
						}
						catch (Exception e)
						{
							logger.Warning(string.Format(Texts.Processing_IgnoringRowWithBadContents, fileData.Length, e.Message));
							totalErrors++;

							universalMessages.Add(string.Format(Texts.Processing_IgnoringLineInFileInvalidContentFormat, file, (Array.IndexOf(dataFileLines, dataLineEntry) + 1)));
						}
					}
				}
				else
				{
					logger.Warning(Texts.Processing_NoDataForFile);
				}

				logger.Commentary(string.Format(Texts.Processing_CompletedProcessing, file));
				importedFiles++;
			}

			{
				if (universalMessages.Count > 0)
				{
					logger.Information(string.Format(Texts.Processing_ProcessingMessagesFileHeader));
				}

				foreach (var message in universalMessages)
				{
					logger.Information(message);
				}

				logger.Information(string.Format(Texts.Processing_ProcessingDetailsHeader));
				logger.Information(string.Format(Texts.Processing_ProcssingDetail_FilesProcessed, importedFiles));
				// PotentialUsers counts distinct network names, whereas TotalLoadedUsers counts
				// every allowed row.
				logger.Information(string.Format(Texts.Processing_ProcssingDetail_PotententialUsers, users.Count));
				logger.Information(string.Format(Texts.Processing_ProcssingDetail_TotalNewUsers, totalNewUsers));
				logger.Information(string.Format(Texts.Processing_ProcssingDetail_TotalLoadedUsers, totalLoadedUsers));
				logger.Information(string.Format(Texts.Processing_ProcssingDetail_TotalChangedUsers, totalChangedUsers));
				logger.Information(string.Format(Texts.Processing_ProcssingDetail_TotalSkippedUsers, totalSkippedUsers));
				logger.Information(string.Format(Texts.Processing_ProcssingDetail_TotalErrors, totalErrors));

				if (userImportRecordCache.Count > 0)
				{
					userImportRecordCache = userImportRecordCache.Concat(userImportRecordCacheAdd).ToList();

					// The name uses a 12-hour clock with an AM/PM marker, so 14:05:09 gives
					// "02-05-09-PM".
					var fileName = $"ImportRecords_{DateTime.Now:yyyy-MM-dd_hh-mm-ss-tt}.txt";
					// Records are joined with CRLF, one record per line, and each record's fields
					// are joined with Delimiter.
					var content = string.Join("\r\n", userImportRecordCache);

					//  Save the details about what we've imported so the history screen/function works.
					concierge.OnSendUserImportRecords(fileName, content);
				}
			}

			// Mirrors the counters already logged, plus MaxUsersRecorded and the comma-joined
			// network names.
			var result = new ImportFileResult
			{
				FilesProcessed = importedFiles,
				Errors = totalErrors,
				PotentialUsers = users.Count,
				NewUsers = totalNewUsers,
				LoadedUsers = totalLoadedUsers,
				ChangedUsers = totalChangedUsers,
				SkippedUsers = totalSkippedUsers,
				MaxUsersRecorded = maxUsersRecorded,
				NetworkNamesUploaded = string.Join(",", networkNamesFromUploadedFile),
			};

			return result;
		}
		#region Merging user data functions

		/// <summary>
		/// The checks run in a fixed order, and the first one that fails throws its own
		/// PAImportUserException.
		/// </summary>
		private void ValidateActions(User @using, UserProfile profile, SecurityProfile security, IPATaskLogger actionLogger, User actOn)
		{
			//  This should only ever happen if some other part of the system isnt working!
			if (@using == null)
			{
				throw new PAImportUserException(Texts.UserToMusingIsNull);
			}

			if (actOn == null)
			{
				throw new PAImportUserException(Texts.UserToActOnIsNull);
			}

			if (profile == null)
			{
				throw new PAImportUserException(Texts.UserProfileDataToUsingIsNull);
			}

			if (string.IsNullOrEmpty(actOn.Network.NetworkName))
			{
				throw new PAImportUserException(Texts.UserToActOnNetworkNameIsNull);
			}

			if (security == null)
			{
				throw new PAImportUserException(Texts.SecurityProfileDataIsNull);
			}

			if (actionLogger == null)
			{
				throw new PAImportUserException(Texts.TaskLoggerIsNull);
			}
		}

		private User MergeUser(User @using, UserProfile @using1, SecurityProfile security, IPATaskLogger actionLogger, User actOn)
		{
			//  Merge them all on the user.
			ValidateActions(@using, @using1, security, actionLogger, actOn);

			ApplyUserStatistics(@using, actOn, actionLogger);
			actOn.Profile = @using1;
			actOn.SecurityProfile = security;

			return actOn;
		}

		private void ValidateUserAction(User userToBeMergedInto, string inPropertyName, IPATaskLogger concierge)
		{
			// On the first merging call, ApplicableRestrictions is filled with every User property
			// name. The named property then moves to EnactedRestrictions: for "Email", Enacted
			// becomes ["Email"] and Applicable holds every other property name.
			if (userToBeMergedInto.IsMerging)
			{
				if (userToBeMergedInto.EnactedRestrictions == null)
				{
					userToBeMergedInto.EnactedRestrictions = new List<string>();
					userToBeMergedInto.ApplicableRestrictions = typeof(User).GetProperties().Select(prop => prop.Name).ToList();
				}

				userToBeMergedInto.ApplicableRestrictions.Remove(inPropertyName);
				userToBeMergedInto.EnactedRestrictions.Add(inPropertyName);
			}
			else
			{
				// When the user is not merging, both restriction lists are emptied and the reset
				// is logged.
				concierge.Commentary(string.Format(Texts.Processing_UserSetForReset, userToBeMergedInto.Network.NetworkName, inPropertyName));

				userToBeMergedInto.ApplicableRestrictions = new List<string>();
				userToBeMergedInto.EnactedRestrictions = new List<string>();
			}
		}

		private void ApplyDisabledStatus(User userToBeMergedInto, string disableStatusText)
		{
			// bool.Parse accepts "True" or "false" in any letter case and throws FormatException
			// for other text such as "1".
			userToBeMergedInto.Network.IsDisabled = bool.Parse(disableStatusText);
		}

		private void ApplyUserStatistics(User userToUse, User userToBeMergedInto, IPATaskLogger concierge, bool resetPrevious = true, decimal previousBalance = 0m, decimal previousAdditional = 0m, decimal previousColorBalance = 0m, decimal previousAdditionalColor = 0m)
		{
			ApplyUserStatistics(userToBeMergedInto, userToUse.Balance, userToUse.Additional, userToUse.ColorBalance, userToUse.AdditionalColor, resetPrevious);

			// With resetPrevious false, the Previous* values come from the caller's arguments
			// rather than the new balances.
			if (!resetPrevious)
			{
				userToBeMergedInto.PreviousBalance = previousBalance;
				userToBeMergedInto.PreviousAdditional = previousAdditional;
				userToBeMergedInto.PreviousColorBalance = previousColorBalance;
				userToBeMergedInto.PreviousAdditionalColor = previousAdditionalColor;
			}
		}

		private void ApplyUserStatistics(User userToBeMergedInto, decimal balance, decimal allowance, decimal colorBalance, decimal colorAllowance, bool resetPrevious)
		{
			userToBeMergedInto.Balance = balance;
			userToBeMergedInto.Additional = allowance;
			userToBeMergedInto.ColorBalance = colorBalance;
			userToBeMergedInto.AdditionalColor = colorAllowance;

			// With resetPrevious true, each Previous* value equals its new value. For example, a
			// Balance of 10 and an Additional of 5 give a PreviousBalance of 10 and a
			// PreviousAdditional of 5.
			if (resetPrevious)
			{
				userToBeMergedInto.PreviousAdditional = allowance;
				userToBeMergedInto.PreviousBalance = balance;
				userToBeMergedInto.PreviousColorBalance = colorBalance;
				userToBeMergedInto.PreviousAdditionalColor = colorAllowance;
			}
		}

		private User MergeUser(User userToUse, IPATaskLogger logger)
		{
			// Passes the same user as both source and target, so balances are copied onto
			// themselves and the user's own profiles are kept.
			return MergeUser(userToUse, userToUse.Profile, userToUse.SecurityProfile, logger, userToUse);
		}

		private void ApplyNetworkType(User userToBeMergedInto, IPATaskLogger concierge)
		{
			// Only an unset NetworkType (0) becomes PADatabase; any other type is kept.
			userToBeMergedInto.NetworkType = userToBeMergedInto.NetworkType == default(PANetworkType) ? PANetworkType.PADatabase : userToBeMergedInto.NetworkType;
		}
		#endregion
	}
}
